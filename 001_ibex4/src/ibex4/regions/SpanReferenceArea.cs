/*
 * Groups normal-flow reference areas under one span type and answers questions about the blocks
 * inside them. The span type passed to the constructor drives getIsAllColumns, while
 * getIsSameSpanTypeAs compares concrete subclasses instead. getHasNothingInIt, getHasAnyBlocks and
 * the keep checks look through the child areas down to their blocks.
 * getPositionedBlocksFromAll_SRA_NRA flattens all of those blocks into one list. Subclasses decide
 * whether their columns are unbalanced.
 */
using System;
using System.Collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.regions {
    /// <summary>
    /// A reference area for either all columns or one columns in a multi-column region.
    /// </summary>
    internal abstract class SpanReferenceArea : BlockLevelNode, AReferenceArea, IPDFWritable, IVisitable, IEnumerable {
        public SpanReferenceArea(RenderingContext rc, eSpanType spanType)
            : base(rc) {
            _spanType = spanType;
        }

        public override bool empty() {
            // Empty only when there are no child areas. A span holding one area with no blocks is
            // not empty, which is why getHasAnyBlocks looks inside the areas.
            return ExtendedList<NormalFlowReferenceArea>.empty(m_children);
        }

        public IPDFWriter getWriter() {
            return new SpanReferenceAreaWriter();
        }

        public int size() {
            if (m_children == null) {
                return 0;
            }
            return m_children.size();
        }

        /// <summary>
        /// Returns null when there are no child areas.
        /// </summary>
        public NormalFlowReferenceArea getNFRA_first() {
            if (m_children == null || m_children.empty()) {
                return null;
            }
            return m_children.first();
        }

        public NormalFlowReferenceArea getNFRA_last() {
            if (m_children == null || m_children.empty()) {
                return null;
            }
            return m_children.last();
        }

        public bool getIsAllColumns() {
            // Compares the span type stored at construction with eSpanType.all.
            return ((_spanType == eSpanType.all));
        }

        /// <summary>
        /// Return true if this SRA has no blocks in it or all its children
        /// have no blocks in them.
        /// </summary>
        /// <returns></returns>
        public bool getHasNothingInIt() {
            if (m_children == null) {
                return true;
            }

            // True when the list is null or every child area reports nothing in it, that is, no
            // block with a positive block-progression dimension.
            foreach (NormalFlowReferenceArea nfra in m_children) {
                if (!nfra.getHasNothingInIt()) {
                    return false;
                }
            }

            return true;
        }

        public void push_back(NormalFlowReferenceArea block) {
            // Null areas are ignored. Unlike push_back on the normal-flow area, no parent is set
            // here.
            if (block != null) {
                m_children.push_back(block);
            }
        }

        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
        }

        public override Object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() {
            return null;
        }

        public override void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter) {
            // Sets space after directly on the last child area; when there are no areas the
            // request is dropped.
            if (m_children != null && !m_children.empty()) {
                NormalFlowReferenceArea nfra_last = m_children.last();
                // We don't use testEqual() here because this is not an XML attribute.
                nfra_last.space_after = requestedSpaceAfter;
            }
        }

        public void getPositionedBlocksFromAll_SRA_NRA(ExtendedList<BlockLevelNode> result) {
            // Each child area appends its blocks to result in turn, so blocks come out area by
            // area in child order.
            foreach (NormalFlowReferenceArea nfra in m_children) {
                nfra.getPositionedBlocks(result);
            }
        }

        public override void accept(IVisitor visitor) {
            // Same visiting order as the normal-flow area: this span first, then its areas unless
            // the visitor has finished, with pop always last.
            visitor.push(this);
            visitor.visit(this);
            if (!visitor.getFinished()) {
                if (m_children != null) {
                    ((ExtendedList<NormalFlowReferenceArea>) m_children).accept(visitor);
                }
            }
            visitor.pop();
        }

        public bool getIsSameSpanTypeAs(SpanReferenceArea other) {
            if (other == null) {
                // Unlikely.
                return false;
            }

            // The comparison uses the runtime subclass, not _spanType. Two spans match only when
            // both are SpanReferenceArea_All or both are SpanReferenceArea_None; any other pairing
            // gives false.
            if (this is SpanReferenceArea_All && other is SpanReferenceArea_All) {
                return true;
            }
            else
            if (this is SpanReferenceArea_None && other is SpanReferenceArea_None) {
                return true;
            }
            else {
                // Unlikely.
                return false;
            }
        }

        public bool getLastBlockHasKeepWithNextOnPage() {
            // Walks to the last block of the last child area and returns false as soon as a step
            // finds nothing or the item is not a block-level node. Otherwise it reports that
            // block's keep-with-next within page or column.
            if (empty()) {
                return false;
            }
            // Get last NormalFlowReferenceArea
            NormalFlowReferenceArea nfra = m_children.last();
            if (nfra.empty()) {
                return false;
            }
            // get last blockwithattributes
            ObjectWithAttributes owa = nfra.last();
            if (owa == null) {
                return false;
            }

            if (!(owa is BlockLevelNode)) {
                return false;
            }
            if (owa.getHasKeepWithNextWithinPageOrColumn()) {
                return true;
            }
            else {
                return false;
            }
        }

        public bool getFirstBlockHasKeepWithPrevOnPage() {
            // Mirror of the check above for the first block of the first child area, reporting its
            // keep-with-previous within page.
            if (empty()) {
                return false;
            }

            // Get first NormalFlowReferenceArea
            NormalFlowReferenceArea nfra = m_children.first();
            if (nfra.empty()) {
                return false;
            }
            // get first blockwithattributes
            ObjectWithAttributes owa = nfra.first();
            if (owa == null) {
                return false;
            }

            if (!(owa is BlockLevelNode)) {
                return false;
            }
            if (owa.getHasKeepWithPrevWithinPage()) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Return true if this SRA contains any blocks.
        /// </summary>
        /// <returns></returns>
        public bool getHasAnyBlocks() {
            // Returns true at the first child area that is not empty. Blocks count even when their
            // height is zero, unlike in getHasNothingInIt.
            if (empty()) {
                return false;
            }
            foreach (NormalFlowReferenceArea nfra in m_children) {
                if (!nfra.empty()) {
                    return true;
                }
            }
            return false;
        }

        public NormalFlowReferenceArea last() {
            if (m_children == null || m_children.empty()) {
                return null;
            }
            else {
                return m_children.last();
            }
        }

        public IEnumerator GetEnumerator() {
            if (m_children == null) {
                return new ExtendedList<Object>().GetEnumerator();
            }
            else {
                return m_children.GetEnumerator();
            }
        }

        /// <summary>
        /// Remove the first element from our children and return it.
        /// </summary>
        /// <returns></returns>
        public NormalFlowReferenceArea remove_first() {
            if (m_children == null || m_children.empty()) {
                return null;
            }
            else {
                return m_children.remove_first();
            }
        }

        public NormalFlowReferenceArea remove_last() {
            if (m_children == null || m_children.empty()) {
                return null;
            }
            else {
                // The last area is read before remove_last so it can be returned; null is returned
                // when there are no areas.
                NormalFlowReferenceArea nfra = m_children.last();
                m_children.remove_last();
                return nfra;
            }
        }

        public Object getAt(int index) {
            // An index at or beyond the area count raises IndexOutOfRangeException before the list
            // is read.
            if (m_children == null || ((m_children.size() <= index))) {
                throw new IndexOutOfRangeException();
            }
            return m_children.getAt(index);
        }

        /// <summary>
        /// Each subclass defines whether its columns are unbalanced.
        /// </summary>
        public abstract bool getColumnsAreUnbalanced();

        /// <summary>
        /// Child areas in the order push_back added them; the list is protected so subclasses work
        /// on the same list.
        /// </summary>
        protected ExtendedList<NormalFlowReferenceArea> m_children = new ExtendedList<NormalFlowReferenceArea>();

        /// <summary>
        /// Span type given to the constructor and read by getIsAllColumns.
        /// </summary>
        protected eSpanType _spanType;
    }
}
