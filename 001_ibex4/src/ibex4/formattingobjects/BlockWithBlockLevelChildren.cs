/*
 * Holds an ordered list of block-level children and stacks them vertically during layout.
 * positionChildElementsImpl walks the list and resolves the space between each child and the
 * previous in-flow sibling. It then positions and recursively lays out each child and adds the
 * child's height to a running total, stopping early once ChildPlacer reports the point is off the
 * region. recalcOwnBPDAfterLockCheck rebuilds the content height from the same per-child sum, so
 * the two methods must count space_before, allocation height and space_after of non-absolute
 * children in the same way. The same list drives visiting, splitting, cloning, auto column-width
 * data and post-layout alignment, each of which walks the children in list order.
 */
using System;
using System.Collections;

using ibex4.logical;
using ibex4.visitors;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.collections;
using ibex4.layout;
using ibex4.destinations.pdf.writers;
using ibex4.utils;

namespace ibex4.formattingobjects {
internal abstract class BlockWithBlockLevelChildren :
 BlockLevelNode,
 IContainBlocks,
 IPDFWritable,
 IHasVerticalChildren,
 IHasChildren,
 IEnumerable
{
    /// <summary>
    /// Children in document order. Layout stacks them top to bottom in this order, and first, last,
    /// getAt and the splitting enumerator index into it directly.
    /// </summary>
    protected ExtendedList<BlockLevelNode> m_children = new ExtendedList<BlockLevelNode>();
    public BlockWithBlockLevelChildren(RenderingContext rc) : base(rc) {}
    /// <summary>
    /// Returns false when formatting stopped early because the running height went off the region,
    /// and true when the loop reached the end of the list. In both cases this block's own height is
    /// recomputed before returning.
    /// </summary>
    public override bool positionChildElementsImpl(
        RenderingContext rc,
        AreaStack stack, int limit,
        bool discardOverflow, layout.Spacing spacing, int current_column_number_zerobased) {
        // Only a reference area clears the floats it contains before its children are positioned.
        if(this is AReferenceArea) {
            clearFloatsContainedInThisReferenceArea();
        }
        int index = 0;
        bool rc_allows_continued_formatting = true;
        // Offset of this block within the region, computed once. Adding the running child total to
        // it gives the point that is tested against limit.
        int off_from_root = getCumulativeOffsetFromRegionV(stack);
        // Previous in-flow sibling used for space resolution. It stays null for the first child
        // and is not advanced past absolutely positioned children, so the next child's spacing is
        // resolved against the last in-flow one.
        BlockLevelNode sibling = null;
        while(index < m_children.size()) {
            BlockOrInlineLevelNode node = m_children.getAt(index);
            // Derived values are reset before each placement, so start_encroachment and indents
            // from an earlier layout of this child do not carry over.
            node.calcTraits();
            BlockLevelNode child = (BlockLevelNode)node;
            child.start_encroachment = 0;
            child.invalidateIndentCaches();
            // The third argument marks the first child, which has no sibling to resolve space
            // against. The resolved value becomes the child's space_before.
            spacing.update(sibling, child, sibling == null);
            child.space_before = spacing.getResolvedSpace();
            child.calcBackgroundTraits();
            // Places the child at the current running height. Its own children are then laid out
            // with a spacing context spawned from it, and the space-after of its last child is
            // folded back into this level.
            LayoutManager.PositionChildBlock(rc, stack, child, cumulative_block_progression_dimension, current_column_number_zerobased);
            Spacing child_spacing = spacing.spawnChild(child);
            int child_bpd_limit;
            child_bpd_limit = child.getBlockProgressionDimensionLimit();
            bool child_discard_overflow;
            child_discard_overflow = child.getDiscardOverflow(rc);
            child.positionChildBlocks(rc, stack, child_bpd_limit, child_discard_overflow, child_spacing, current_column_number_zerobased);
            spacing.absorbSpaceAfterFromLastChild(rc, child_spacing, child);
            // Absolutely positioned children are laid out but take no vertical space, so they
            // neither advance the total nor trigger the stop test.
            if(!child.getIsAbsolutelyPositioned()) {
                int child_space;
                // For example, a child 1000 tall with space_before 200 and space_after 300
                // advances the total by 1500.
                child_space = child.allocation_block_progression_dimension + child.space_before + child.space_after;
                cumulative_block_progression_dimension += child_space;
                // The tested point is this block's offset plus every in-flow child so far. The
                // child that crossed the limit has already been counted when the loop breaks.
                if(ChildPlacer.getCanStopFormattingBecausePointIsOffRegion(
                    stack, limit, this, off_from_root + cumulative_block_progression_dimension)) {
                    rc_allows_continued_formatting = false;
                    break;
                }
                sibling = child;
            }
            index++;
        }
        // Runs on both the normal exit and the early-break exit.
        recalculateOwnBlockProgressionDimension(rc);
        return rc_allows_continued_formatting;
    }
    public void add(BlockLevelNode child) {
        m_children.push_back(child);
    }
    /// <summary>
    /// Sums the same per-child amount that positionChildElementsImpl accumulates, skipping
    /// absolutely positioned children. With no children, the content height is 0.
    /// </summary>
    public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
        bool stacking_type_has_changed = true;
        content_block_progression_dimension = 0;
        if(!ExtendedList<BlockLevelNode>.empty(m_children)) {
            foreach(BlockLevelNode child in m_children) {
                if(!child.getIsAbsolutelyPositioned()) {
                    content_block_progression_dimension +=
                        child.allocation_block_progression_dimension + child.space_before + child.space_after;
                }
            }
        }
        setBlockProgressionDimensionIfSpecified(false);
        if(stacking_type_has_changed) {
            // Borders and padding are added to the allocation height only when content is
            // unrotated or turned 180 degrees. At any other rotation the allocation height is left
            // as it was.
            if(content_rotation_ccw_degrees == 0f || content_rotation_ccw_degrees == 180f) {
                allocation_block_progression_dimension =
                    content_block_progression_dimension + getBordersAndPaddingBlockProgressionDimension();
            }
        }
    }
    public virtual IPDFWriter getWriter() {
        return PDFBlockWithBlockLevelChildrenWriter.getInstance();
    }
    /// <summary>
    /// The order is fixed: first the reference area's vertical alignment helper, if rc supplies
    /// one, then this block's relative positioning, then each child recursively.
    /// </summary>
    public override void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
        if(this is AReferenceArea) {
            utils.VerticalAlignmentHelperForBlockWithBlockLevelChildren helper;
            helper = rc.getVerticalAlignmentHelper(this);
            if(helper != null) {
                helper.align(this);
            }
        }
        applyAnyRelativePositioning();
        performPostLayoutExpansionAndAlignmentOfChildren(rc);
    }
    protected void performPostLayoutExpansionAndAlignmentOfChildren(RenderingContext rc) {
        foreach(BlockLevelNode child in m_children) {
            BlockLevelNode blockChild = (BlockLevelNode)child;
            blockChild.performPostLayoutExpansionAndAlignment(rc);
        }
    }
    /// <summary>
    /// Block children stack vertically, so there are no horizontal children that would have to
    /// split with this block.
    /// </summary>
    public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() {
        return null;
    }
    /// <summary>
    /// The block itself enumerates its children, so splitting walks them in list order.
    /// </summary>
    protected sealed override IEnumerable getChildrenDownPageForSplitting() {
        return this;
    }
    /// <summary>
    /// Every child reports into the same MinContent, so mc accumulates across the whole subtree. An
    /// empty block leaves it unchanged.
    /// </summary>
    public override void getLengthOfLongestLineForTableAutoFormat(interfaces.MinContent mc) {
        if(empty()) {
            return;
        }
        foreach(BlockLevelNode block in m_children) {
            block.getLengthOfLongestLineForTableAutoFormat(mc);
        }
    }
    public override bool getCanContainBlockLevelChildren() {
        return true;
    }
    /// <summary>
    /// Only the last child receives the space. Own height is then recomputed, because space_after
    /// is part of each child's contribution.
    /// </summary>
    public override void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter) {
        if(empty()) {
            return;
        }
        ObjectWithAttributes last = (ObjectWithAttributes)m_children.last();
        last.space_after = requestedSpaceAfter;
        recalculateOwnBlockProgressionDimension(rc);
    }
    /// <summary>
    /// When checkForSpecifiedWidths returns true, its data is returned without consulting the
    /// children. Otherwise the four fields are each the maximum over the block children, because
    /// stacked children share one width: child all_words_mps values of 3000 and 5000 give 5000.
    /// </summary>
    public override utils.columnwidthcalcs.AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth) {
        /*
         * We don't know the widths of block-level-nodes but we sum them all vertically.
         * So they accumulate IPD. We have to just call all our children and get the
         * largest (widest) dimension (all_words_mps) from them.
         *
         * However, we can get maximum_width_specified and pass that up too.
         */
        utils.columnwidthcalcs.AutoData rc_auto_data;
        rc_auto_data = new utils.columnwidthcalcs.AutoData();
        if(checkForSpecifiedWidths(rc_auto_data)) {
            return rc_auto_data;
        }
        foreach(BlockOrInlineLevelNode ch in m_children) {
            if(ch is BlockLevelNode) {
                utils.columnwidthcalcs.AutoData child_auto_data;
                child_auto_data = ch.getCalculateAutoDataImpl(rc, depth);
                if(child_auto_data != null) {
                    int borderpadding;
                    borderpadding = getBorderAndPaddingInline();
                    // Border and padding are added to the child's longest word only. For example,
                    // a longest word of 4000 with 600 of inline border and padding becomes 4600
                    // before the maximum is taken.
                    child_auto_data.longest_word_mps += borderpadding;
                    if(child_auto_data != null) {
                        rc_auto_data.all_words_mps = Math.Max(
                            rc_auto_data.all_words_mps, child_auto_data.all_words_mps
                        );
                        rc_auto_data.longest_word_mps = Math.Max(
                            rc_auto_data.longest_word_mps, child_auto_data.longest_word_mps
                        );
                        rc_auto_data.maximum_width_specified = Math.Max(
                            rc_auto_data.maximum_width_specified, child_auto_data.maximum_width_specified
                        );
                        rc_auto_data.minimum_width_specified = Math.Max(
                            rc_auto_data.minimum_width_specified, child_auto_data.minimum_width_specified
                        );
                    }
                }
            }
        }
        return rc_auto_data;
    }
    /// <summary>
    /// Same result as getFirstChild: null when there are no children.
    /// </summary>
    public ObjectWithAttributes first() {
        if(ExtendedList<BlockLevelNode>.empty(m_children)) {
            return null;
        }
        return m_children.first();
    }
    /// <summary>
    /// Appends the specified block-level node as a child of this node's list.
    /// </summary>
    /// <param name="child">A reference to the block-level node to be added.</param>
    public void push_back(BlockLevelNode child) {

        m_children.push_back(child);
    }
    /// <summary>
    /// push and pop bracket the visit. Children are skipped if the visitor reports finished after
    /// seeing this node, but pop still runs.
    /// </summary>
    public override void accept(IVisitor visitor) {
        visitor.push(this);
        visitor.visit(this);
        if(!visitor.getFinished()) {
            if(!ExtendedList<BlockLevelNode>.empty(m_children)) {
                m_children.accept(visitor);
            }
        }
        visitor.pop();
    }
    public int getCountOfChildren() {
        return ExtendedList<BlockLevelNode>.size(m_children);
    }
    public ExtendedList<BlockLevelNode> getChildren() {
        return m_children;
    }
    public ObjectWithAttributes getFirstChild() {
        if(ExtendedList<BlockLevelNode>.empty(m_children)) {
            return null;
        }
        return m_children.first();
    }
    /// <summary>
    /// IHasVerticalChildren method where we return just the
    /// children array list size.
    /// </summary>
    public int getCountOfVerticalChildren() {
        return ExtendedList<BlockLevelNode>.size(m_children);
    }
    public ObjectWithAttributes getLastChild() {
        if(ExtendedList<BlockLevelNode>.empty(m_children)) {
            return null;
        }
        return m_children.last();
    }
    public override bool empty() {
        return ExtendedList<BlockLevelNode>.empty(m_children);
    }
    /// <summary>
    /// Clones this block with block-level children object, including its block-level children.
    /// </summary>
    /// <returns>
    /// Returns a new block with block level-child object with cloned children,
    /// cast as an object.
    /// </returns>
    public override object Clone() {
        BlockWithBlockLevelChildren clone_obj;
        clone_obj = (BlockWithBlockLevelChildren)base.Clone();
        if(m_children != null) {
            clone_obj.m_children = (ExtendedList<BlockLevelNode>)m_children.Clone();
            // This is needed because we've moved our children from the original object
            // to the clone object thus the children parent references need to be reset
            // to the clone object.
            FormattingHelper.setParentOfAllChildrenInCollection(
                clone_obj,
                clone_obj.m_children
            );
        }
        return clone_obj;
    }
    /// <summary>
    /// Removes the first child from this node's list.
    /// </summary>
    /// <returns>
    /// A reference to the block-level node that was removed, or null if the list is empty.
    /// </returns>
    public object remove_first() {
        if(m_children != null && !m_children.empty()) {
            return m_children.remove_first();
        }
        return null;
    }
    /// <summary>
    /// Removes the last child from this node's list.
    /// </summary>
    public void remove_last() {
        if(m_children != null) {
            m_children.remove_last();
        }
    }
    /// <summary>
    /// A null list yields an empty enumerator, so foreach over this block never fails.
    /// </summary>
    public IEnumerator GetEnumerator() {
        if(m_children == null) {
            return new ExtendedList<object>().GetEnumerator();
        }
        return m_children.GetEnumerator();
    }
    /// <summary>
    /// Gets the child node at the specified zero based index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <exception cref="System.IndexOutOfRangeException">
    /// This exception will be raised if the specified index is out
    /// if range for the list.
    /// </exception>
    public BlockLevelNode getAt(int index) {

        if(m_children == null || !(m_children.size() > index)) {
            throw new IndexOutOfRangeException();
        }
        return m_children.getAt(index);
    }
    /// <summary>
    /// True only for the last child, and only once this block is completely loaded.
    /// </summary>
    public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child) {
        return getCompletelyLoaded() &&
            m_children != null && child == getLastChild();
    }
}
}
