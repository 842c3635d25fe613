/*
 * A span area holding one normal-flow reference area per column, placed side by side. It produces
 * no partial solutions and its split returns null, so breaking is not done at this level. Its
 * height is that of its tallest column, and its columns can be repositioned right to left. It
 * reports imbalance when a later column ends lower than an earlier one.
 */
namespace ibex4.regions
{
    using ibex4.collections;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.renderer;
    using ibex4.utils;
    using System;

    internal class SpanReferenceArea_None : SpanReferenceArea, AnObjectWhichDoesNotCreateAreas
    {
        public SpanReferenceArea_None(RenderingContext rc) : base(rc, ibex4.constants.eSpanType.none)
        {
        }

        /// <summary>
        /// Returns the non-null block whose space-before has the largest optimum; ties keep the
        /// earlier block, and null comes back when every entry is null or the array is empty.
        /// </summary>
        private BlockLevelNode maxOf(BlockLevelNode[] blocks)
        {
            BlockLevelNode node = null;
            RangeSpecifier range = null;
            for (int i = 0; i < blocks.Length; i++)
            {
                if (blocks[i] != null)
                {
                    SpaceSpecifier ss = new SpaceSpecifier();
                    ss.populateFromSpaceBefore(blocks[i]);
                    if (range == null)
                    {
                        range = ss.getRange();
                        node = blocks[i];
                    }
                    else
                    {
                        RangeSpecifier range2 = ss.getRange();
                        if (range2.getOptimum() > range.getOptimum())
                        {
                            range = range2;
                            node = blocks[i];
                        }
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// Copies the list into an array; each element must be a BlockLevelNode or the foreach cast
        /// throws.
        /// </summary>
        private BlockLevelNode maxOf(ExtendedList<object> blocks)
        {
            BlockLevelNode[] nodeArray = new BlockLevelNode[blocks.size()];
            int num = 0;
            foreach (BlockLevelNode node in blocks)
            {
                nodeArray[num++] = node;
            }
            return this.maxOf(nodeArray);
        }

        public override void getPartialSolutionsImpl(RenderingContext rc, ibex4.collections.AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
        {
        }

        /// <summary>
        /// Places the columns from the right: with 3 columns of width-plus-gap 200 and 2 children,
        /// offsets start at (3 - 2) × 200 = 200. The last child goes to 200 and the first to 400,
        /// putting the first child in the rightmost column.
        /// </summary>
        public void reverseColumnsforRTL(RenderingContext rc, FORegion region)
        {
            if (region != null)
            {
                if (this.m_children != null)
                {
                    if (!this.m_children.empty())
                    {
                        int columnCount = region.getColumnCount();
                        int num2 = region.getColumnWidthIncludingGap();
                        int num3 = (columnCount - this.m_children.size()) * num2;
                        foreach (NormalFlowReferenceArea area in this.m_children.reversed())
                        {
                            area.allocation_offset_left_edge = num3;
                            num3 += num2;
                        }
                    }
                }
            }
        }

        public override BlockLevelNode splitImpl(RenderingContext rc, ibex4.collections.AreaStack stack, ibex4.regions.FORegion region, Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
        {
            return null;
        }

        /// <summary>
        /// Compares the bottom edge of each column's last area against the lowest bottom seen so
        /// far, starting from the first column. Any column reaching further down makes the result
        /// true. E.g. bottoms 300, 250, 280 give true at the third column, while 300, 250, 200 give
        /// false; an empty column counts as bottom 0.
        /// </summary>
        public override bool getColumnsAreUnbalanced()
        {
            if (this.empty())
            {
                return false;
            }
            int num = 0;
            foreach (NormalFlowReferenceArea area in this.m_children)
            {
                int num2 = 0;
                if (!area.empty())
                {
                    ObjectWithAttributes attributes = area.last();
                    if (attributes != null)
                    {
                        num2 = attributes.allocation_offset_top_edge + attributes.allocation_block_progression_dimension;
                    }
                }
                if (ReferenceEquals(area, this.m_children.first()))
                {
                    num = num2;
                    continue;
                }
                if (num2 > num)
                {
                    return true;
                }
                num = Math.Min(num, num2);
            }
            return false;
        }

        /// <summary>
        /// Recalculates every column first, then takes the tallest, keeping the first on a tie;
        /// content and allocation heights are both set to it.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            this.allocation_block_progression_dimension = 0;
            if ((this.m_children != null) && !this.m_children.empty())
            {
                NormalFlowReferenceArea area = null;
                foreach (NormalFlowReferenceArea area2 in this.m_children)
                {
                    area2.recalculateOwnBlockProgressionDimension(rc);
                    if (area == null)
                    {
                        area = area2;
                    }
                    else if (area.allocation_block_progression_dimension < area2.allocation_block_progression_dimension)
                    {
                        area = area2;
                    }
                }
                int num;
                if (area == null)
                {
                    this.content_block_progression_dimension = this.allocation_block_progression_dimension = num = 0;
                }
                else
                {
                    this.content_block_progression_dimension = this.allocation_block_progression_dimension = num = area.allocation_block_progression_dimension;
                }
            }
        }
    }
}
