/*
 * A visitor that walks formatted elements and inline content, appending every inline-level or
 * block-level float anchor it visits to a list supplied by the caller.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.visitors
{
    class FloatAnchorCollectorVisitor : VisitorWithStack
    {
        ExtendedList<object> _collected = new ExtendedList<object>();

        public FloatAnchorCollectorVisitor(ExtendedList<object> collection)
        {
            // The caller's list replaces the one from the field initializer, so results land in
            // the list passed in.
            _collected = collection;
        }

        public override bool getVisitFormattedElements()
        {
            return true;
        }

        public override bool getVisitInlineContent()
        {
            return true;
        }

        public override void visit(ObjectWithAttributes target)
        {
            if (target is FOFloatAnchor_InlineLevel ||
                target is FOFloatAnchor_BlockLevel)
            {
                _collected.push_back(target);
            }
        }
    }
}
