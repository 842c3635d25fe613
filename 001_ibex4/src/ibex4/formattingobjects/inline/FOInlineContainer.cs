/*
 * Lays out block-level content inside an inline area: the container owns a BlockLevelAspect that
 * holds the formatted blocks and lines, and the container takes its block-progression size, auto
 * data and visitor traversal from that aspect. It refuses text and character data but accepts
 * block-level children. To line up with surrounding text, it searches the aspect's formatted
 * elements depth-first for the first FOLine and measures that line's baseline from the aspect's
 * top. Width is not computed here: the container keeps whatever allocation_ipd it already has.
 */
using ibex4.utils.columnwidthcalcs;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.logical;
using ibex4.destinations.pdf.writers;
using ibex4.destinations.pdf;
using ibex4.constants;
using ibex4.logging;

namespace ibex4.formattingobjects.inline
{
    internal class FOInlineContainer : InlineLevelNodeWithChildren, AReferenceArea, IPDFWritable
    {
        /// <summary>
        /// Created in the constructor and never replaced, so every method that uses it can rely on
        /// it being set.
        /// </summary>
        private BlockLevelAspect m_blockLevelAspect;
        public FOInlineContainer(RenderingContext rc) : base(rc)
        {
            m_blockLevelAspect = new(rc);
            // The aspect is parented to this container, so its own lookups up the tree pass
            // through the container.
            m_blockLevelAspect.setParent(this);
        }

        public override object Clone()
        {
            return base.Clone();
        }

        public override bool getCanContainCharacterData()
        {
            return false;
        }

        public override bool getAllowsText()
        {
            return false;
        }

        public override string getDescriptionForErrorMessages()
        {
            return "inline-container";
        }

        public override bool getCanContainBlockLevelChildren()
        {
            return true;
        }

        public BlockLevelAspect getBlockLevelAspect()
        {
            return m_blockLevelAspect;
        }

        /// <summary>
        /// Returns the current allocation_ipd unchanged, because calculateWidth below does no work.
        /// </summary>
        public override int recalculateWidth()
        {
            return allocation_ipd;
        }

        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
        }

        public override void accept(IVisitor visitor)
        {
            // The container is pushed before the aspect's content is visited and popped after it,
            // so the visitor sees the block content nested inside this node.
            visitor.push(this);
            m_blockLevelAspect.accept(visitor);
            visitor.pop();
        }

        public IPDFWriter getWriter()
        {
            return new PDFFOInlineContainerWriter();
        }

        public override void OnRepositioned(int oldAllocationOffsetStartEdge, int oldAllocationOffsetBeforeEdge)
        {
            int offset_start = allocation_offset_left_edge - oldAllocationOffsetStartEdge;
            int offset_bef = allocation_offset_top_edge - oldAllocationOffsetBeforeEdge;
            if (offset_start == 0 && offset_bef == 0) return;
        }

        public override int recalculateBlockProgressionDimension()
        {
            // The aspect recalculates its size with its own rendering context. Both its content
            // and allocation heights are then copied onto the container, so the line treats the
            // container as being as tall as its block content.
            m_blockLevelAspect.recalculateOwnBlockProgressionDimension(m_blockLevelAspect.getRC());
            content_block_progression_dimension = m_blockLevelAspect.content_block_progression_dimension;
            allocation_block_progression_dimension = m_blockLevelAspect.allocation_block_progression_dimension;
            return allocation_block_progression_dimension;
        }

        public override HeightSource getHeightSource()
        {
            return HeightSource.InlineContainer;
        }

        public override bool getHeightPropertyAppliesToThisElement()
        {
            return true;
        }

        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
        {
            if (m_blockLevelAspect == null) return null;
            return m_blockLevelAspect.getCalculateAutoData(rc, depth);
        }

        public int getCountOfVerticalChildren()
        {
            // With no children list the count is zero.
            if (m_children == null) return 0;
            return m_children.size();
        }

        /// <summary>
        /// Finds the first FOLine in document order, descending into each FOBlock's formatted
        /// elements before moving on. Other element types are skipped, and null is returned when no
        /// line exists at any depth.
        /// </summary>
        private FOLine findFOLine(ExtendedList<IFormattedLineOrBlock> foel)
        {
            foreach (IFormattedLineOrBlock io in foel)
            {
                if (io is FOLine)
                {
                    return (FOLine)io;
                }

                if (io is FOBlock)
                {
                    FOBlock fb = (FOBlock)io;
                    FOLine fl1 = findFOLine(fb.m_formatted_elements);
                    if (fl1 != null)
                    {
                        return fl1;
                    }
                }
            }

            return null;
        }

        public int getHeightAboveFirstBaseline()
        {
            FOLine fl = findFOLine(m_blockLevelAspect.m_formatted_elements);
            // With no line inside, the plain ascender value is used as the height above the
            // baseline.
            if (fl == null)
            {
                return ascender;
            }
            else
            {
                int objectCumulativeOFfset = m_blockLevelAspect.getCumulativeOffsetFromNFRA_V(null);
                int lineCumulativeOffset = fl.getCumulativeOffsetFromNFRA_V(null);
                // The result is the line's offset below the aspect plus the line's own baseline.
                // For example, aspect at 1000, line at 1600 and baseline 800 give 600 + 800 =
                // 1400.
                int rel_offset = lineCumulativeOffset - objectCumulativeOFfset;
                return rel_offset + fl.baseline_dominant_relative_to_line;
            }
        }

        private void alignAuto(FOBlock containing_block, FOLine containing_line)
        {
            FOLine line = findFOLine(m_blockLevelAspect.m_formatted_elements);
            if (line == null) return;
            int otherCumulativeOffset = m_blockLevelAspect.getCumulativeOffsetFromNFRA_V(null);
            int lineCumulativeOffset = line.getCumulativeOffsetFromNFRA_V(null);
            int rel_offset = lineCumulativeOffset - otherCumulativeOffset;
            // The top edge is placed so the inner first line's baseline meets the containing
            // line's baseline. For example, containing baseline 900, inner baseline 800 and
            // rel_offset 600 give 900 - 800 - 600 = -500.
            allocation_offset_top_edge = containing_line.baseline_dominant_relative_to_line - line.baseline_dominant_relative_to_line - rel_offset;
        }
    }
}
