/*
 * Holds an ordered list of positioned blocks, tagged with a column number, and answers layout
 * questions about them. Blocks enter through push_back, which reparents most of them, and leave
 * through the remove, truncate and clear members. Height is rebuilt in recalcOwnBPDAfterLockCheck
 * by summing the children. Layout search and splitting are handed to SolutionHelper through an
 * adaptor that wraps this area. accept lets a visitor walk the area and then its blocks.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.regions {
    /// <summary>
    /// A container for a list of positioned blocks.
    /// </summary>
    internal class NormalFlowReferenceArea : BlockLevelNode, IPDFWritable, IVisitable, SupportsPartialSolutions, AReferenceArea, IEnumerable {
        public NormalFlowReferenceArea(RenderingContext rc)
            : base(rc) {
        }

        /// <summary>
        /// Returns a new writer object on each call; PDF output for this area comes from
        /// NormalFlowReferenceAreaWriter.
        /// </summary>
        public IPDFWriter getWriter() {
            return new NormalFlowReferenceAreaWriter();
        }

        /// <summary>
        /// Stores the column number and returns this, so the call can be chained after
        /// construction.
        /// </summary>
        public NormalFlowReferenceArea setColumnNumber(int colno) {
            _column_number = colno;
            return this;
        }

        public int getColumnNumber() {
            return _column_number;
        }

        /// <summary>
        /// Is this NormalFlowReferenceArea empty?.
        /// </summary>
        /// <returns></returns>
        public override bool empty() {
            // True when the list holds no blocks. Blocks of zero height still make the area
            // non-empty, unlike getHasNothingInIt.
            return ExtendedList<BlockLevelNode>.empty(m_children);
        }

        /// <summary>
        /// Get count of Blocks still in m_children.
        /// </summary>
        /// <returns></returns>
        public int getBlockCount() {
            if (ExtendedList<BlockLevelNode>.empty(m_children)) {
                return 0;
            }
            return m_children.size();
        }

        /// <summary>
        /// Return true if this NFRA has no blocks in it that have a BPD>0.
        /// </summary>
        /// <returns></returns>
        public bool getHasNothingInIt() {
            // A null list, or blocks whose block-progression dimensions are all zero or less,
            // count as nothing. An area with only zero-height blocks therefore returns true even
            // though empty() is false.
            if (m_children == null) {
                return true;
            }

            foreach (ObjectWithAttributes ow in m_children) {
                if (ow.allocation_block_progression_dimension > 0) {
                    return false;
                }
            }

            return true;
        }

        public override string getDescriptionForErrorMessages() {
            return "normal-flow-reference-area";
        }

        public void push_back(BlockLevelNode block) {
            if (block != null) {
                // Null blocks are ignored. Footnote bodies keep their existing parent; every other
                // block is reparented to this area before it is appended.
                if (block is FOFootnoteBody) {
                    // Do not change.
                }
                else {
                    block.setParent(this);
                }
                m_children.push_back(block);
            }
        }

        /// <summary>
        /// Add all children to results.
        /// </summary>
        /// <param name="results"></param>
        public void getPositionedBlocks(ExtendedList<BlockLevelNode> results) {
            // Appends the children to results in list order without clearing results first, so one
            // list can gather blocks from several areas.
            if (!ExtendedList<BlockLevelNode>.empty(m_children)) {
                results.add_range(m_children);
            }
        }

        public void clear() {
            if (m_children != null) {
                m_children.clear();
            }
        }

        public override void accept(IVisitor visitor) {
            // The visitor sees this area before its children. The children are skipped once the
            // visitor reports it is finished. pop runs in every case, so pushes and pops stay
            // paired.
            visitor.push(this);
            visitor.visit(this);
            if (!visitor.getFinished()) {
                if (!ExtendedList<BlockLevelNode>.empty(m_children)) {
                    ((ExtendedList<BlockLevelNode>) m_children).accept(visitor);
                }
            }
            visitor.pop();
        }

        /// <summary>
        /// Set the BPD.
        /// </summary>
        /// <param name="rc"></param>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
            // Rebuilds the height from scratch. Allocation BPD is reset to zero, then each child
            // that is not absolutely positioned adds its own allocation BPD plus its space before
            // and after. For a child of 100 with 10 before and 5 after, plus a child of 50 with no
            // spaces, the total is 165. With no children the method returns after the reset and
            // leaves content BPD at its previous value.
            int bpd = 0;
            allocation_block_progression_dimension = bpd;
            if (ExtendedList<BlockLevelNode>.empty(m_children)) {
                // No children so nothing to change.
                return;
            }
            foreach (BlockLevelNode ob in m_children) {
                if (!ob.getIsAbsolutelyPositioned()) {
                    allocation_block_progression_dimension += ob.allocation_block_progression_dimension + ob.space_before + ob.space_after;
                }
            }
            // bpd is still zero here, so content BPD ends up equal to allocation BPD.
            content_block_progression_dimension = (allocation_block_progression_dimension - bpd);
        }

        /// <summary>
        /// This version of getPartialSolutionsImpl is only called from within SPAN, not
        /// from Region.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="stack"></param>
        /// <param name="sol"></param>
        /// <param name="context"></param>
        /// <param name="current_column_number"></param>
        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number) {
            // See comment at SolutionHelperAdaptor about ChildAdaptor

            SolutionHelper sh = new SolutionHelper();
            // The adaptor exposes this area's children to SolutionHelper, which builds into sol
            // the candidate solutions for stacking them vertically.
            SolutionHelperAdaptor sha = new SolutionHelperAdaptor_NRA(this);
            sh.createPartialSolutionsForVerticalLayout(rc,
                                                       stack, sol,
                                                       context,
                                                       sha,
                                                       current_column_number);
        }

        public override Object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() {
            return null;
        }

        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Split this subtree at the position described by best.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="stack"></param>
        /// <param name="region"></param>
        /// <param name="best"></param>
        /// <param name="regionUnpositionedBlocks"></param>
        /// <param name="current_column_number"></param>
        /// <returns></returns>
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, ExtendedList<Object> regionUnpositionedBlocks, int current_column_number) {
            // Uses the same adaptor type as getPartialSolutionsImpl, so splitting works on the
            // same vertical layout that produced best. Returns the node SolutionHelper produces.
            SolutionHelperAdaptor sha = new SolutionHelperAdaptor_NRA(this);
            SolutionHelper sh = new SolutionHelper();
            return sh.splitForVerticalLayout(rc,
                                             stack,
                                             region,
                                             best,
                                             ((SolutionHelperAdaptor)sha),
                                             regionUnpositionedBlocks,
                                             current_column_number);
        }

        public void removePositionedBlock(BlockLevelNode block) {
            // Does nothing when the list is empty; otherwise it hands the block to the list's
            // remove.
            if (m_children != null && !m_children.empty()) {
                m_children.remove(block);
            }
        }

        public BlockLevelNode first() {
            // first and last return null instead of failing when there are no children.
            if (m_children == null || m_children.empty()) {
                return null;
            }
            else {
                return m_children.first();
            }
        }

        public BlockLevelNode last() {
            if (m_children == null || m_children.empty()) {
                return null;
            }
            else {
                return m_children.last();
            }
        }

        public int size() {
            if (m_children == null) {
                return 0;
            }
            else {
                return m_children.size();
            }
        }

        /// <summary>
        /// Get the child at the given index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Object getAt(int index) {
            // An index at or beyond the child count raises IndexOutOfRangeException before the
            // list is read.
            if (m_children == null || ((m_children.size() <= index))) {
                throw new IndexOutOfRangeException();
            }
            return m_children.getAt(index);
        }

        public Object remove_at(int index) {
            if (m_children == null || ((m_children.size() <= index))) {
                throw new IndexOutOfRangeException();
            }
            // The element is read before removal so it can be returned to the caller.
            Object tgt = m_children.getAt(index);
            m_children.remove_at(index);
            return tgt;
        }

        /// <summary>
        /// Get enumerator on our children.
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator() {
            // A null child list yields an enumerator over a fresh empty list, so foreach over the
            // area runs zero times.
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
        public Object remove_first() {
            // Returns null for an empty area instead of calling remove_first on the list.
            if (m_children != null && !m_children.empty()) {
                return m_children.remove_first();
            }
            else {
                return null;
            }
        }

        public Object remove_last() {
            if (m_children != null && !m_children.empty()) {
                // last is read before remove_last so the removed block can be returned.
                Object oth = m_children.last();
                m_children.remove_last();
                return oth;
            }
            else {
                return null;
            }
        }

        public int getCountOfLeadingElementsWhichAreNotFootnotes() {
            if (m_children == null) {
                return 0;
            }

            // The counting rule lives in CountLeadingElementsWhichAreNotFootnotes, which the list
            // applies to its elements. A null list counts as 0.
            int res = (m_children.count(new CountLeadingElementsWhichAreNotFootnotes()));
            return res;
        }

        /// <summary>
        /// Truncate the list at "onePastLast". onePastLast is not included in the result.
        /// </summary>
        /// <param name="size"></param>
        public void truncate(int size) {
            // The size is passed unchanged to the list's truncate.
            if (m_children != null) {
                m_children.truncate(size);
            }
        }

        public void removeFootnote(FOFootnote fn) {
            if (m_children != null) {
                // Removes the footnote through the list's remove; nothing happens when the list is
                // null.
                m_children.remove(fn);
            }
        }

        /// <summary>
        /// Column index set through setColumnNumber; it stays 0 until set.
        /// </summary>
        private int _column_number;

        /// <summary>
        /// Blocks of this area in the order push_back appended them; the list is created empty with
        /// the object.
        /// </summary>
        private ExtendedList<BlockLevelNode> m_children = new ExtendedList<BlockLevelNode>();
    }
}
