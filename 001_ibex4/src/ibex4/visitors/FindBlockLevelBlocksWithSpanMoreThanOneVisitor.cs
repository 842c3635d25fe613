/*
 * Visitor that appends to the caller's list each block-level node whose SPAN value is neither auto
 * nor none and reads as an integer above 1. It walks formatted elements but skips inline content,
 * and reshapeSubregions uses it to find blocks that reach into later columns.
 */
using System;
using ibex4.logical;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.properties.generated;

namespace ibex4.visitors
{
    class FindBlockLevelBlocksWithSpanMoreThanOneVisitor : VisitorWithStack
    {
        private RenderingContext _rc;
        private ExtendedList<Object> _blocks;

        public FindBlockLevelBlocksWithSpanMoreThanOneVisitor(RenderingContext rc, ExtendedList<Object> blocks) {
            _rc = rc;
            _blocks = blocks;
        }

        public override bool getVisitFormattedElements() {
            return true;
        }

        public override bool getVisitInlineContent() {
            return false;
        }

        public override void visit(ObjectWithAttributes target) {
            if (target is BlockLevelNode && target.GetHasProperty((int)eProperty.SPAN))
            {
                SpanProperty sp = (SpanProperty)target.get((short)eProperty.SPAN);
                if (sp.getIsAuto(target))
                {
                    return;
                }
                if (sp.getIsNone())
                {
                    return;
                }
                // The specified text is read as an integer; spans of 0 or 1 are not collected.
                int span = IntHelper.intFromString(sp.getSpecifiedWithUnits());
                if (span > 1) {
                    _blocks.push_back(target);
                }
            }
        }
    }
}
