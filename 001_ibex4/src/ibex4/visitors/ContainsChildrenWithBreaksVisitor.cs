/*
 * Walks formatted-object nodes and records whether any asks for a column or page break, with the
 * constructor flags choosing which kinds count. Break-after values always count, but break-before
 * values count only once the walk has left the top of the page, which happens when pop removes a
 * node with positive allocated height. getFinished returns true as soon as a break is found, and
 * formatted elements and inline content are not visited.
 */
using ibex4.properties;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logical;
using System;

namespace ibex4.visitors
{
    internal class ContainsChildrenWithBreaksVisitor : VisitorWithStack
    {
        private bool _detect_page_break;
        private bool _detect_col_break;
        private bool _result;
        /// <summary>
        /// Once pop clears this it stays false for the rest of the walk.
        /// </summary>
        private bool _at_top_of_page = true;
        public ContainsChildrenWithBreaksVisitor(bool detect_page_break, bool detect_col_break, bool at_top_of_page)
        {
            _detect_col_break = detect_col_break;
            _detect_page_break = detect_page_break;
            _at_top_of_page = at_top_of_page;
        }
        public override void visit(ObjectWithAttributes target)
        {
            if (target == null)
                return;
            // Trailing parts of a split node are skipped, so breaks are read only from a node's
            // leading or unsplit part.
            if (target.getHasBeenSplit() && !target.getIsLeadingPart())
                return;
            string break_before = target.@get(Property.BREAK_BEFORE).getString(target);
            // Example: with page detection on, a block at the top with break-before page is
            // ignored, but the same value on a block reached after a sibling of height 12000 has
            // been popped sets the result.
            if (!_at_top_of_page)
            {
                if (_detect_col_break && "column".Equals(break_before))
                    _result = true;
                if (_detect_page_break && "page".Equals(break_before))
                    _result = true;
                if (_detect_page_break && "odd-page".Equals(break_before))
                    _result = true;
                if (_detect_page_break && "even-page".Equals(break_before))
                    _result = true;
            }
            string break_after = target.@get(Property.BREAK_AFTER).getString(target);
            if (_detect_col_break && "column".Equals(break_after))
                _result = true;
            if (_detect_page_break && "page".Equals(break_after))
                _result = true;
            if (_detect_page_break && "odd-page".Equals(break_after))
                _result = true;
            if (_detect_page_break && "even-page".Equals(break_after))
                _result = true;
        }
        public override void pop()
        {
            // Leaving any node that took up height ends top-of-page for every later node.
            ObjectWithAttributes top = peek();
            if (top != null && top.allocation_block_progression_dimension > 0)
                _at_top_of_page = false;
            base.pop();
        }
        // ==================================================================

        public bool getResult() { return _result; }
        public override bool getFinished()
        {
            return getResult();
        }
        public override bool getVisitFormattedElements()
        {
            return false;
        }
        public override bool getVisitInlineContent()
        {
            return false;
        }
        public override bool getIsaBreakFindingVisitor()
        {
            return true;
        }
    }
}
