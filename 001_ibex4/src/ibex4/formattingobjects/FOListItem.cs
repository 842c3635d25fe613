/*
 * Lays out a list item as two horizontal children, a label and a body, each placed at the same
 * block offset so they sit side by side. The item's own block-progression dimension is its borders
 * and padding plus whichever child is taller, and each child's space-before counts toward that.
 * Splitting across pages and partial solutions go through SolutionHelper with a list-item adaptor.
 * Visitors, enumeration, the horizontal-children list and auto-width sizing all take the label
 * first and then the body, skipping either one when it is null.
 */
using ibex4.destinations.pdf.writers;
using ibex4.renderer;
using System;
using ibex4.layout;
using ibex4.regions;
using ibex4.logical;
using System.Collections;
using ibex4.collections;
using ibex4.interfaces;
using ibex4.constants;
using ibex4.utils;
using ibex4.formattingobjects.tableandcaption;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// fo:list-item
	/// </summary>
	internal class FOListItem : BlockLevelNode, ICloneable, IPDFWritable, IVisitable, IHorizontalChildren, SupportsPartialSolutions, IEnumerable
	{
		/// <summary>
		/// Either child may be null, and every method checks for that before using it; empty() is
		/// true only when both are null.
		/// </summary>
		private FOListItemLabel m_label;
		private FOListItemBody m_body;

		public FOListItem(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// The children are deep-copied so that the copy never shares a label or body with this
		/// item.
		/// </summary>
		public override Object Clone()
		{
            FOListItem cloned = (FOListItem)base.Clone();

            if (m_label != null)
			{
				cloned.m_label = (FOListItemLabel)this.m_label.Clone();
			}
			if (m_body != null)
			{
				cloned.m_body = (FOListItemBody)m_body.Clone();
			}

			return cloned;
		}

		/// <summary>
		/// The label must not be null, because setParent is called on it right away; the same holds
		/// for setBody.
		/// </summary>
		public void setLabel(FOListItemLabel label)
		{
			m_label = label;
			m_label.setParent(this);
		}

		public FOListItemLabel getLabel()
		{
			return m_label;
		}
        
		public void setBody(FOListItemBody body)
		{
			m_body = body;
			m_body.setParent(this);
		}

		public FOListItemBody getBody()
		{
			return m_body;
		}

		/// <summary>
		/// Both children start at block position 0 within this item, so the label and body overlap
		/// vertically rather than stack. Returns true in every case.
		/// </summary>
		public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased)
		{
			// The body gets its spacing from a clone of the incoming spacing, so its space
			// resolution starts from the same state as the label's and is not affected by what the
			// label's layout did to the chain.
			Spacing label_spacing = (Spacing)spacing.Clone();

			Spacing ll_spacing = spacing.spawnChild(m_label);
			Spacing lb_spacing = label_spacing.spawnChild(m_body);

			// The label depends on the writing mode....
			// Left-right is left to right and vertically....            
			if (m_label != null)
			{
				// Traits must be calculated before the child is positioned, because the limit and
				// overflow values read next come from those traits.
				this.m_label.calcTraits();
				int label_position = 0;
				m_label.GetIndentEnd();
				LayoutManager.PositionChildBlock(rc, stack, m_label, label_position, current_column_number_zerobased);
				int label_limit = m_label.getBlockProgressionDimensionLimit();
				bool label_discard = m_label.getDiscardOverflow(rc);
				m_label.positionChildBlocks(rc, stack, label_limit, label_discard, ll_spacing, current_column_number_zerobased);
			}
			if (this.m_body != null)
			{
				this.m_body.calcTraits();
				int body_position = 0;
				LayoutManager.PositionChildBlock(rc, stack, m_body, body_position, current_column_number_zerobased);
				int body_limit = m_body.getBlockProgressionDimensionLimit();
				bool body_discard = m_body.getDiscardOverflow(rc);
				m_body.positionChildBlocks(rc, stack, body_limit, body_discard, lb_spacing, current_column_number_zerobased);
			}
			// Both child spacing chains are given back to the parent so that the space-after of
			// either last child can carry into this item.
			spacing.absorbSpaceAfterFromLastChild(rc, ll_spacing, lb_spacing, m_label, m_body);

			// The own BPD is recalculated after the children have been positioned, because it is
			// taken from their final allocations.
			recalculateOwnBlockProgressionDimension(rc);

			return true;
		}

		//-------

		public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			// Any at all means this might need to split...
			return ExtendedList<object>.make2ObjectList(m_label, m_body);
		}

		//-------

		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			// The label appears in a different way to the body; stackability rules can be applied
			// to the list-item if you wish...

			int body_bpd = 0;
			// For example, a body with space_before 2000 and BPD 10000 gives 12000, a label with 0
			// and 14000 gives 14000, and borders plus padding of 1000 then make the item 15000.
			if (m_body != null)
			{
				body_bpd += m_body.space_before;
				body_bpd += m_body.allocation_block_progression_dimension;
			}
			int label_bpd = 0;
			if (m_label != null)
			{
				label_bpd += m_label.space_before;
				label_bpd += m_label.allocation_block_progression_dimension;
			}
			this.allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();

			// then these numbers are not writing-mode dependant - 'block-progression-dimension' is supposed to
			// be immune to this.
			allocation_block_progression_dimension += Math.Max(body_bpd, label_bpd);

			// An explicit block-progression-dimension, if one is set, can override the height
			// worked out from the children.
			setBlockProgressionDimensionIfSpecified(false);
		}

		//-------

		public IPDFWriter getWriter()
		{
			// A new writer is returned on every call.
			return new PDFFOListItemWriter();
		}
		
		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			// Relative positioning is applied to the item itself before the children are expanded
			// and aligned.
			applyAnyRelativePositioning();
            if (m_label != null)
				m_label.performPostLayoutExpansionAndAlignment(rc);
			if (m_body != null)
				m_body.performPostLayoutExpansionAndAlignment(rc);
		}

		//---------------------------------------
		
		/**
		 * Allow visitors to walk the fo tree
		 * @param visitor a FOTreeVisitor instance
		 */
		public override void accept(IVisitor visitor)
		{
			// The push is always matched by the pop below, even when the visitor finishes at this
			// node and the children are skipped.
			visitor.push(this);
			visitor.visit(this);
			if (!visitor.getFinished())
			{
				if (m_label != null)
					m_label.accept(visitor);
				if (m_body != null)
					m_body.accept(visitor);
			}
			visitor.pop();
		}

		public ExtendedList<object> getHorizontalChildren()
		{
			ExtendedList<object> ret = new ExtendedList<object>();
			if (m_label != null) ret.push_back(m_label);
			if (m_body != null) ret.push_back(m_body);
			return ret;
		}

		//---------------------------------------

		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
		{
			// The adaptor lets the shared helper treat the label and body as columns that may each
			// need to split.
			SolutionHelperAdaptor hla = new SolutionHelperAdaptor_FOListItem(this);
			SolutionHelper helper = new SolutionHelper();
			BlockLevelNode ret = helper.splitForHorizontalLayout(rc, stack, region, best, hla, regionUnpositionedBlocks, current_column_number);
			return ret;
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
		{
			SolutionHelperAdaptor hla = new SolutionHelperAdaptor_FOListItem(this);
			SolutionHelper helper = new SolutionHelper();
			helper.createPartialSolutionsForHorizontalLayout(rc, stack, sol, context, hla, current_column_number);
		}

		public override bool empty()
		{
			return m_label == null && m_body == null;
		}

		//-----------------------------

        public ExtendedList<object> getChildElements()
        {
            ExtendedList<object> children = new ExtendedList<object>();
            if (m_label != null)
            	children.push_back(m_label);
            if (m_body != null)
            	children.push_back(m_body);
            return children;
        }
        
		public bool getAllElementsCanBeSplit(RenderingContext rc, GetAreaContext context)
		{
			// At the top of a page splitting is always allowed; otherwise every child that is
			// present must be splittable.
			if (context.getAtTopOfPage()) return true;
			if (m_label != null && !m_label.getCanBeSplit(rc, context)) return false;
			if (m_body != null && !m_body.getCanBeSplit(rc, context)) return false;
			return true;
		}

		public IEnumerator GetEnumerator()
		{
			ExtendedList<object> children = getChildElements();
			if (children != null)
				return children.GetEnumerator();
			return null;
		}

		public override String getDescriptionForErrorMessages()
		{
            return "list-item";
        }
        
		public override bool getHasMoreThanOneBlockHorizontally()
		{
            return true;
        }

		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			AutoData ad = new AutoData();
			if (checkForSpecifiedWidths(ad)) return ad;
			
			// Because row is set to 0 inside the loop, both children are merged into row 0 by
			// taking the maximum of each width figure, so the totals below equal the wider child.
			// For example, a label longest word of 3000 and a body of 8000 give 8000, with the
			// inline border and padding already added to each.
			ExtendedMap<int, AutoData> data = new ExtendedMap<int, AutoData>();
			ExtendedList<object> children = new ExtendedList<object>();
			if (m_label != null) children.push_back(m_label);
			if (m_body != null) children.push_back(m_body);
			foreach (BlockOrInlineLevelNode child in children)
			{
				AutoData child_ad = child.getCalculateAutoDataImpl(rc, depth);
				int hspace = getBorderAndPaddingInline();
				child_ad.longest_word_mps += hspace;
				if (child_ad != null)
				{

					int row = 0;
						AutoData row_ad = (AutoData)data.getObject(row);
						if (null == row_ad)
						{
							row_ad = new AutoData();
							data[row] = row_ad;
						}
						row_ad.all_words_mps = Math.Max(row_ad.all_words_mps, child_ad.all_words_mps);
						row_ad.longest_word_mps = Math.Max(row_ad.longest_word_mps, child_ad.longest_word_mps);
						row_ad.maximum_width_specified = Math.Max(row_ad.maximum_width_specified, child_ad.maximum_width_specified);
						row_ad.minimum_width_specified = Math.Max(row_ad.minimum_width_specified, child_ad.minimum_width_specified);

						row ++;
				}
			}

			AutoData ret = new AutoData();
			foreach (System.Collections.Generic.KeyValuePair<int, AutoData> kvp in data)
			{
				AutoData row_ad = (AutoData)kvp.Value;
				ret.all_words_mps += row_ad.all_words_mps;
				ret.longest_word_mps += row_ad.longest_word_mps;
				ret.maximum_width_specified += row_ad.maximum_width_specified;
				ret.minimum_width_specified += row_ad.minimum_width_specified;
			}

			return ret;
		}

		/// <summary>
		/// A break-after on a child is promoted to this item only once the item has been fully
		/// loaded.
		/// </summary>
		public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child)
		{
			return getCompletelyLoaded();
		}
    }
}
