/*
 * Lays out a table together with its optional caption, both as block-level children of this node.
 * Each part is positioned with its own resolved space-before and then laid out recursively, while
 * the parent's spacing absorbs its space-after. After layout, the parts can be stretched to a
 * common height when they sit side by side, and each part is shifted by the node's text alignment
 * before it expands itself. Only the table takes part in splitting down the page; the caption is
 * left out.
 */
using ibex4.renderer;
using ibex4.destinations.pdf.writers;
using System.Collections;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects.tableandcaption;
using ibex4.collections;
using System;
using ibex4.regions;
using ibex4.constants;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects.tableandcaption
{
	internal abstract class FOTableAndCaption : BlockLevelNode,
												ICloneable,
												IPDFWritable,
												SupportsPartialSolutions
	{
		/// <summary>
		/// Either part may be null; empty() looks only at the table.
		/// </summary>
		protected FOTableCaption m_caption;
		protected FOTable m_table;

		public FOTableAndCaption(RenderingContext rc) : base(rc)
		{
		}

		public override object Clone()
		{
            FOTableAndCaption cloned = (FOTableAndCaption)base.Clone();
			// Each part is deep-copied and reparented to the copy, so the copied parts point back
			// to the new node and not to this one.
			if (m_caption != null)
			{
				cloned.m_caption = (FOTableCaption)m_caption.Clone();
				cloned.m_caption.setParent(cloned);
			}
			if (m_table != null)
			{
				cloned.m_table = (FOTable)m_table.Clone();
				cloned.m_table.setParent(cloned);
			}
			return cloned;
		}

		/// <summary>
		/// Counts the parts that are present, from 0 to 2.
		/// </summary>
		public int size()
		{
			int count = 0;
			if (m_caption != null) count ++;
			if (m_table != null) count ++;
			return count;
		}

		public FOTableCaption getCaption()
		{
			return m_caption;
		}

		public FOTable getTable()
		{
			return m_table;
		}

		public void setCaption(FOTableCaption caption)
		{
			m_caption = caption;
			if (m_caption != null) m_caption.setParent(this);
		}

		public void setTable(FOTable table)
		{
			m_table = table;
			if (m_table != null) m_table.setParent(this);
		}

		public override string getDescriptionForErrorMessages()
		{
            return "table-and-caption";
        }
        
        //-----------------------

		// We have to do this differently for the FO flavours of Tables and Captions...
		protected void positionTableOrCaption(RenderingContext rc, BlockLevelNode table_or_caption, AreaStack stack,
												int bpd_limit, bool discardOverflow, Spacing spacing, int cumulativeBlockProgressionDimension, int current_column_number_zerobased)
		{
			// A missing part is skipped and leaves the spacing chain untouched.
			if (table_or_caption == null) return;

			// The part's space-before is resolved against the preceding space before it is stored
			// on the part.
			spacing.update(null, table_or_caption, true);
			table_or_caption.space_before = spacing.getResolvedSpace();

            // The part is placed at the block offset built up so far, then laid out with a spacing
            // chain of its own whose trailing space is handed back to the parent.
            LayoutManager.PositionChildBlock(rc, stack, table_or_caption, cumulativeBlockProgressionDimension, current_column_number_zerobased);
            Spacing child_spacing = spacing.spawnChild(table_or_caption);

			table_or_caption.positionChildBlocks(rc, stack, table_or_caption.getBlockProgressionDimensionLimit(),
								table_or_caption.getDiscardOverflow(rc), child_spacing, current_column_number_zerobased);
			spacing.absorbSpaceAfterFromLastChild(rc, child_spacing, table_or_caption);
		}
        
		private void expandPartsTableAndCaptionHeight()
		{
			// The shared height is the content height, meaning the allocation minus borders and
			// padding.
			int table_height = allocation_block_progression_dimension - getBordersAndPaddingBlockProgressionDimension();

			if (getHasMoreThanOneBlockHorizontally())
			{
				if (m_caption != null)
				{
					// clear the result that we calculated before, because parts may be expanded...
					m_caption.clearExpansionToRowSize();
					// Any earlier expansion is cleared first so the part grows to the current
					// height and not from an out-of-date result.
					m_caption.expandInRowBPDTo(table_height);
				}
				if (m_table != null)
				{
					m_table.clearExpansionToRowSize();
					m_table.expandInRowBPDTo(table_height);
				}
			}
		}

		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			applyAnyRelativePositioning();

            // Align OK...
            String align = getTextAlignConsideringWritingMode();
            // Alignment is resolved with the writing mode taken into account, so start and end map
            // to left or right.
            eHorizontal eh = HorizontalAlignment.translate(rc, this, align);

			int width = this.content_ipd;

			// Expand in block progression dimension if required....
			if (getHasMoreThanOneBlockHorizontally())
                expandPartsTableAndCaptionHeight();

			if (m_caption != null)
			{
				// For example, a content width of 100000 and a caption of 60000 leave 40000 spare:
				// right alignment shifts the caption by 40000, center by 20000, and any other
				// alignment leaves it in place. When there is no spare width the part is not
				// shifted.
				int extra_width = width - m_caption.allocation_ipd;
				if (extra_width > 0)
				{
					if (eh == ibex4.constants.eHorizontal.right)
						m_caption.offsetObject(extra_width, 0);
					else if (eh == ibex4.constants.eHorizontal.center)
						m_caption.offsetObject(extra_width / 2, 0);
				}
				m_caption.performPostLayoutExpansionAndAlignment(rc);
			}
			if (m_table != null)
			{
				int extra_width = width - m_table.allocation_ipd;
				if (extra_width > 0)
				{
					if (eh == ibex4.constants.eHorizontal.right)
						m_table.offsetObject(extra_width, 0);
					else if (eh == ibex4.constants.eHorizontal.center)
						m_table.offsetObject(extra_width / 2, 0);
				}
				m_table.performPostLayoutExpansionAndAlignment(rc);
			}
		}

		//---------------------------------------
		
		/**
		 * Get the renderer for this node
		 * @return the renderer for this node
		 */
		public IPDFWriter getWriter()
		{
			return new PDFFOTableAndCaptionWriter();
		}

		/// <summary>
		/// Returns null when there is no table, so a caption alone has nothing to split.
		/// </summary>
		protected override IEnumerable getChildrenDownPageForSplitting()
		{
			if (m_table == null)
				return null;

			// Remember that properties etc are usually sucked into the table...
			ExtendedList<object> list = ExtendedList<object>.make1ObjectList(m_table);
			return list;
		}

		public override bool empty()
		{
			return m_table == null;
		}

		// Returns the caption width in millipoints.
		protected int getCaptionWidth(RenderingContext rc)
		{
			// With no caption the width is 0.
			if (null == m_caption)
				return 0;

			//  Check to see if the width/caption was specified:
			if (m_caption.GetHasProperty(PropertyConstant.INLINE_PROGRESSION_DIMENSION))
			{
				// An explicit inline-progression-dimension on the caption is used as it stands,
				// resolved in millipoints against the caption.
				return m_caption.get(PropertyConstant.INLINE_PROGRESSION_DIMENSION)
					.get(PropertyConstant.INLINE_PROGRESSION_DIMENSION_OPTIMUM)
					.getMps(m_caption);
			}
			else
			{
				// No width was specified for the caption so figure out the amount of horizontal
				// space we have to work with.
				m_caption.createCompoundProperty("inline-progression-dimension.optimum",
					rc.Settings.TableCaptionDefaultWidthPercentage);

				// When no width is set, an optimum percentage is first written onto the caption
				// from the settings and then resolved against this node instead of the caption.
				return m_caption.get(PropertyConstant.INLINE_PROGRESSION_DIMENSION)
					.get(PropertyConstant.INLINE_PROGRESSION_DIMENSION_OPTIMUM).getMps(this);
			}
		}


		/// <summary>
		/// The push is always matched by the pop, and the caption is visited before the table.
		/// </summary>
		public override void accept(IVisitor visitor)
		{
			visitor.push(this);
            visitor.visit(this);
            if (!visitor.getFinished())
            {
	            if (m_caption != null)
                    m_caption.accept(visitor);
	            if (m_table != null)
                    m_table.accept(visitor);
			}
			visitor.pop();
		}

		public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			return getChildrenDownPageForSplitting();
		}

		public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child)
		{
			return getCompletelyLoaded();
		}

		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			return null;
		}
	}
}
