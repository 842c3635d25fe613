/*
 * A visitor that records the footnote number of each footnote anchor it reaches, including those
 * inside inline content, into a list owned by the caller.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;


namespace ibex4.visitors
{
    class GetFootnoteAnchorsNumbersInRegionVisitor : VisitorWithStack
    {
        ExtendedList<int> _collection;

        public GetFootnoteAnchorsNumbersInRegionVisitor(ExtendedList<int> collection)
        {
            _collection = collection;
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
            if (target is FootnoteAnchor)
            {
                FootnoteAnchor anchor = (FootnoteAnchor)target;
                // Numbers are appended without checking for duplicates, and an anchor whose owner
                // is not a footnote-anchor inline adds 0.
                _collection.push_back(anchor.getFootnoteNumber());
            }
        }
    }
}
