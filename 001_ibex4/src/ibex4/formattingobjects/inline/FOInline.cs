using System;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
    /// <summary>
    /// Represents fo:inline, or a string of characters that share the same charactersistics
    /// </summary>
    internal class FOInline : InlineLevelNode, ICloneable, ITreatAsWrapper, ITextGoesInParentBlock
    {
        public FOInline(RenderingContext rc) : base(rc)
        {
            // Resets the shared seed once it passes int.MaxValue. The node that receives
            // int.MaxValue pushes the seed past it, so the next node gets 0. Ids stay in 0 to
            // int.MaxValue but repeat after wrapping.
            if (__idseed > int.MaxValue) __idseed = 0;
            this._id = __idseed++;
        }
        private bool _first_child_assigned = false;
        /// <summary>
        /// Static, so one counter is shared by every FOInline in the process, across rendering
        /// contexts. The first id handed out is 101.
        /// </summary>
        private static long __idseed = 101;
        private long _id;
        /// <summary>
        /// get a unique identifier for this fo:inline.  This is used to divide up lines during formatting.  Each inline
        /// belongs to exactly one line (but it might span across several lines).
        /// </summary>
        /// <returns></returns>
        public long getInlineId()
        {
            return this._id;
        }
        /// <summary>
        /// Falls back to ignore_if_surrounding_linefeed when there is no containing block, or when
        /// that block is not an ITextDestination.
        /// </summary>
        public eWhitespaceTreatment getWhitespaceTreatment()
        {//fo:character may not define this, so it isnt inherited from fo:inline, and therefore needs this.
            BlockLevelNode bln = this.getContainingBlockLevelNode();
            if (bln != null)
            {
                if (bln is ITextDestination textDestination) return textDestination.getWhitespaceTreatment();
            }
            return eWhitespaceTreatment.ignore_if_surrounding_linefeed;
        }
        /// <summary>
        /// determine how a line break on the document is handled
        /// </summary>
        /// <returns></returns>
        public eLinefeedTreatment getLinefeedTreatment()
        {
            // With no block, or a block that is not an ITextDestination, linefeeds are ignored.
            BlockLevelNode bln = this.getContainingBlockLevelNode();
            if (bln != null)
            {
                if (bln is ITextDestination textDestination) return textDestination.getLinefeedTreatment();
            }
            return eLinefeedTreatment.ignore;
        }

        /// <summary>
        /// for fo:character calculate its width
        /// </summary>
        /// <param name="rc">the rendering context</param>
        /// <param name="previousOnLine">preceeding node on line, or null if node is first on line.  May be a block spacer.</param>
        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine) { }

        public eWhitespaceCollapse getWhitespaceCollapse()
        {
            // Defaults to collapse when the containing block cannot report its own setting.
            BlockLevelNode bln = this.getContainingBlockLevelNode();
            if (bln != null)
            {
                if (bln is ITextDestination textDestination) return textDestination.getWhitespaceCollapse();
            }
            return eWhitespaceCollapse.collapse;
        }
        /// <summary>
        /// by default, appends nothing. some iheritors like fo:character should include bidi type and unicode character
        /// </summary>
        /// <param name="rc">render context</param>
        /// <param name="types">bidi types</param>
        /// <param name="chars">corresponding unicode characters</param>
        public override void appendBidiTypes(RenderingContext rc, ExtendedList<BidiType> types, ExtendedList<int> chars) { }

        /// <summary>
        /// return true for inline
        /// </summary>
        /// <returns>true for inline, false for block and block like objects</returns>
        public override bool getCanContainCharacterData() {
            return true;
        }
        public override bool getAllowsText() {
            return true;
        }
        public override string getDescriptionForErrorMessages()
        {
            return "inline";
        }

        /// <summary>
        /// Returns true, so an inline may hold block children as well as inline ones.
        /// </summary>
        public override bool getCanContainBlockLevelChildren()
        {
            return true;
        }

        public override bool getCanContainInlineLevelChildren()
        {
            return true;
        }
        public override bool getHeightPropertyAppliesToThisElement()
        {
            return true;
        }
        /// <summary>
        /// Only stores and returns the flag. Nothing in this class sets it except
        /// setFirstChildHasBeenAssigned.
        /// </summary>
        public bool getFirstChildHasBeenAssigned() {
            return this._first_child_assigned;
        }
        public void setFirstChildHasBeenAssigned(bool value) {
            this._first_child_assigned = value;
        }
    }
}
