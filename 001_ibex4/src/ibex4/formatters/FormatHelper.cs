/*
 * Builds the span and normal-flow reference areas inside a subregion, lays blocks into a
 * normal-flow area, then produces candidate split solutions and picks and applies one.
 * Step1_Format pushes blocks into the stack's normal-flow area and adds up their height until one
 * overflows. Step2_GenerateSolutions calls CreateSolutions to fill a solution list and reruns it
 * with a smaller available height when floats lie outside the region. chooseBestSolutionInTree or
 * chooseLast then picks a solution, trimmed through the shared SolutionEvaluator, and
 * splitAtBestSolution rebuilds the span area from it, sending blocks that were not taken to an
 * overflow list. The AreaStack supplies the region, subregion, span area and normal-flow area to
 * each method, and the column-break flag written by getContainsChildrenWithPageOrColumnBreaks is
 * read by CreateSolutions right after that call.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.formatters;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logging;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.visitors;
using ibex4.utils;

namespace ibex4.formatters
{
	class FormatHelper
	{
        /// <summary>
        /// One evaluator shared by the choosing, scoring and trimming methods; its trim changes
        /// solution trees in place.
        /// </summary>
        private SolutionEvaluator m_solutionEvaluator = new SolutionEvaluator();

        /// <summary>
        /// Written by getContainsChildrenWithPageOrColumnBreaks and read by CreateSolutions
        /// straight after that call to choose column_break over page_break; another visitor run in
        /// between would overwrite it.
        /// </summary>
        private bool _last_break_found_is_column_break;
        
		/// <summary>
		/// Both callers pass the SubRegion from the stack as main_reference_area; only the two
		/// inline widths come from it, and everything else is zeroed.
		/// </summary>
		void setSRAPositionFromMRA(SpanReferenceArea sra, SubRegion main_reference_area)
		{
			// positioned an empty span reference area at the start of the subregion
			sra.allocation_offset_top_edge = 0;
			sra.allocation_offset_left_edge = 0;
			sra.allocation_block_progression_dimension = 0;
			sra.allocation_ipd = main_reference_area.allocation_ipd;
			sra.content_offset_top_edge = 0;
			sra.content_offset_left_edge = 0;
			sra.content_block_progression_dimension = 0;
			sra.content_ipd = main_reference_area.content_ipd;
		}

		//SpanReferenceArea_All
		public SpanReferenceArea createSRA_All(RenderingContext rc, AreaStack stack)
		{
			FORegion region = stack.getRegion(); // parent - 'region' is usually the same as 'sub_region.getRegion()', but it could be a float region instead
			SubRegion sub_region = stack.getSubRegion();
			bool inherit_transform_rules_to_descendents = true;
			bool inherit_transform_rules_from_parent = false;
			// Creates the span area, copies area fields and colours from the subregion (passing
			// transform rules down to descendants but not taking them from the parent), parents it
			// to the subregion, zero-positions it and appends it as the subregion's last child.
			SpanReferenceArea sra = new SpanReferenceArea_All(rc);
			sra.setAreaFieldsAndColorsFrom(sub_region, inherit_transform_rules_to_descendents, inherit_transform_rules_from_parent).setParent(sub_region);
			sra.transform_basis = transformation_basis.parent_object;
			setSRAPositionFromMRA(sra, sub_region);
			sub_region.push_back(sra);
			return sra;
		}

		/// <summary>
		/// Same steps as createSRA_All; only the concrete span type differs, and it is returned as
		/// that type.
		/// </summary>
		public SpanReferenceArea_None createSRA_None(RenderingContext rc, AreaStack stack)
		{
			FORegion region = stack.getRegion();
            SubRegion sub_region = stack.getSubRegion();
            bool inherit_transform_rules_to_descendents = true;
            bool inherit_transform_rules_from_parent = false;
			SpanReferenceArea_None sra = new SpanReferenceArea_None(rc);
            sra.setAreaFieldsAndColorsFrom(sub_region, inherit_transform_rules_to_descendents, inherit_transform_rules_from_parent).setParent(sub_region);
			sra.transform_basis = transformation_basis.parent_object;
            setSRAPositionFromMRA(sra, sub_region);
            sub_region.push_back(sra);
            return sra;
		}

		/// <summary>
		/// Builds a zero-height normal-flow area as wide as the whole current span area, tags it
		/// with column colno and appends it to the span area; createNRA_MultiColumn is the variant
		/// that narrows it to a single column.
		/// </summary>
		public NormalFlowReferenceArea createNRA(RenderingContext rc, AreaStack stack, int colno)
		{
			SpanReferenceArea sra = stack.getSpanReferenceArea();
			NormalFlowReferenceArea nra = new NormalFlowReferenceArea(rc);
			bool inherit_transform_rules_to_descendents = true;
			bool inherit_transform_rules_from_parent = false;
			nra.setAreaFieldsAndColorsFrom(sra, inherit_transform_rules_to_descendents, inherit_transform_rules_from_parent).setParent(sra);
			nra.transform_basis = transformation_basis.parent_object;
			// position nra at the start of the sra
			nra.allocation_offset_top_edge = 0;
			nra.allocation_offset_left_edge = 0;
			nra.allocation_block_progression_dimension = 0;
			nra.allocation_ipd = sra.allocation_ipd;
			nra.content_rotation_ccw_degrees = 0;
			nra.content_offset_top_edge = 0;
			nra.content_offset_left_edge = 0;
			nra.content_block_progression_dimension = 0;
			nra.content_ipd = sra.content_ipd;

			// append any attributes carried over from the flow or static content
			AbstractFlowOrStaticContent afos = rc.getCurrentFlowOrStaticContent();
			// With no current flow or static content, the area keeps only what was copied from the
			// span area.
			if (afos != null)
			{
				nra.appendAttributesFrom(afos);
			}
			nra.setColumnNumber(colno);
			sra.push_back(nra);
			return nra;
		}

		/// <summary>
		/// Returns true while footnotes are still unpositioned after the attempt; when none were
		/// unpositioned on entry it does no work and returns false.
		/// </summary>
		public bool layoutFootnotesIfAny(RenderingContext rc, AreaStack stack, ExtendedList<FOFootnoteBody> pendingFootnotesGoHere, int min_y_for_anchors)
		{
			FORegion region = stack.getRegion();

			if (region.hasUnpositionedFootnotes())
			{
				// Footnotes are first moved out to pendingFootnotesGoHere, so only those that stay
				// on the region are laid out by the next call.
				region.moveFootnotesToPendingIfAnchorNotOnThisOrPriorPage(rc, pendingFootnotesGoHere);
				region.layoutFootnotes(rc, null, stack);
			}

			return region.hasUnpositionedFootnotes();
		}
		
		/// <summary>
		/// The evaluator picks the solution, and trim then prunes its tree; a null choice passes
		/// through trim unchanged.
		/// </summary>
		public Solution chooseBestSolutionInTree(RenderingContext rc, int real_region_b_p_d, FORegion working_region, ExtendedList<Solution> sol_set, FormattingResult result_of_layout, bool updateScores)
		{
			// choose the best solution in tree
            Solution solution = m_solutionEvaluator.chooseBest(rc, real_region_b_p_d, working_region, sol_set, updateScores);

            trim(solution);
			return solution;
		}

		/// <summary>
		/// Ignores scores and takes the last entry; CreateSolutions always pushes its
		/// accept-nothing solution first, so that blank entry is last only when nothing else was
		/// added.
		/// </summary>
		public Solution chooseLast(RenderingContext rc, int real_region_b_p_d, FORegion working_region, ExtendedList<Solution> sol_set, FormattingResult result_of_layout, bool updateScores)
		{
            if (sol_set.empty()) return null;

			return trim(sol_set.last());
		}

		/// <summary>
		/// Scores every solution in place without choosing one.
		/// </summary>
		public void calculateScores(RenderingContext rc, int real_region_b_p_d, FORegion working_region, ExtendedList<Solution> sol_set, FormattingResult result_of_layout)
		{
            m_solutionEvaluator.calculateScores(rc, real_region_b_p_d, working_region, sol_set);
        }

        /// <summary>
        /// Puts the span area directly below all content already accumulated in the subregion, at
        /// left edge 0; for example, a subregion with cumulative height 30000 places it at top
        /// 30000.
        /// </summary>
        public void positionSRA(RenderingContext rc, AreaStack stack, SpanReferenceArea sra)
		{
			FORegion region = stack.getRegion();
			SubRegion sub_region = stack.getSubRegion();

			int child_top_relative_to_parent = sub_region.cumulative_block_progression_dimension;
			int child_left_relative_to_parent = 0;

			LayoutManager.PositionChildBlock(rc, stack, sra, child_top_relative_to_parent, child_left_relative_to_parent);
		}

		/// <summary>
		/// Lays the blocks into the stack's normal-flow area in order, with bpd holding the height
		/// used so far, and stops after the first flow block that does not fit in
		/// availableInBlockProgressionDimension. The block that overflows has already been pushed
		/// into the area, so the caller must split the area afterwards.
		/// </summary>
		public FormattingResult Step1_Format(RenderingContext rc, AreaStack stack, ExtendedList<BlockLevelNode> blocks, int availableInBlockProgressionDimension, Spacing spacing, int sra_number, int current_column_number_zerobased)
		{
			FormattingResult result = new FormattingResult();

			// The flag only records the case; the loop simply does not run and both areas are
			// still recalculated below.
			if (ExtendedList<BlockLevelNode>.empty(blocks))
			{
				result.no_content = true;
			}

			FORegion region = stack.getRegion();
			SubRegion sub_region = stack.getSubRegion();
			SpanReferenceArea sra = stack.getSpanReferenceArea();
			NormalFlowReferenceArea nra = stack.getNormalFlowReferenceArea();

			// lay out the blocks into the nfra
			int i = 0; 
			// Running height of the flow blocks accepted so far, each counted with its resolved
			// space-before.
			int bpd = 0;
			// The previous accepted block, used to resolve spacing between siblings; null marks
			// the first block.
			BlockLevelNode last_block = null;

			while (!result.overflow && i < blocks.size())
			{
				BlockLevelNode block = blocks.getAt(i);
				block.calcTraits();
				// Both spaces restart at zero on each pass; space_after stays zero unless the
				// retain rule below sets it.
				block.space_after = 0;
				block.space_before = 0;

				// append the block to area hierarchy
				nra.push_back(block);

				bool block_is_absolutely_positioned = block.getIsAbsolutelyPositioned();
				int block_progression_dimension_limit = block.getBlockProgressionDimensionLimit();
				bool discard_overflow = block.getDiscardOverflow(rc);

				// Absolutely positioned blocks are placed at the current bpd with fresh spacing,
				// but they never add to bpd and are never checked against the available height, so
				// they cannot cause overflow.
				if (block_is_absolutely_positioned)
				{
					// position each apcb relative to its own parent
					// EXCEPT they sometimes have top="-18pt" to take them outside the
					// area hierarchy...
					LayoutManager.PositionChildBlock(rc, stack, block, bpd, current_column_number_zerobased);
					// layout the apcb's children and size the apcb to fit
					block.positionChildBlocks(rc, stack, block_progression_dimension_limit, discard_overflow, new Spacing(true), current_column_number_zerobased);
					block.recalculateOwnBlockProgressionDimension(rc);
				}
				else
				{
					if (result.overflow)
					{
						// do not format any more blocks
					}
					else
					{
						// position the block relative to its parent before laying out its children
						// we may need to reposition it later...
						spacing.update(last_block, block, (last_block == null) ? true : false);
						// The space-before is resolved between the previous accepted block and
						// this one before the block is positioned.
						block.space_before = spacing.getResolvedSpace();
						LayoutManager.PositionChildBlock(rc, stack, block, bpd, current_column_number_zerobased);
						// Child blocks get their own spacing context derived from this block.
						Spacing newSpacing = spacing.spawnChild(block);

						/*
						 * The if wrapper was added for footnotes: a footnote body
						 * marked doNotReformat keeps its already formatted children,
						 * so formatChildren is cleared for it.
						 */
						bool formatChildren = true;
						if (block is FOFootnoteBody)
						{
							FOFootnoteBody footnoteBody = (FOFootnoteBody)block;
							if (footnoteBody.doNotReformat)
							{
								formatChildren = false;
							}
						
						}
						if (formatChildren)
						{
							block.positionChildBlocks(rc, stack, block_progression_dimension_limit, discard_overflow, newSpacing, current_column_number_zerobased);
						}

						// The block takes any space-after carried up from its last child.
						spacing.absorbSpaceAfterFromLastChild(rc, newSpacing, block);
						// keep-specific
						if (i + 1 == blocks.size())
						{
							// Only the final block of the list can keep its space-after: when its
							// conditionality is specified as "retain", space_after becomes the
							// optimum value in mps; any other value leaves it 0.
							String keepSpec = block.get(Ids.SPACE_AFTER).get(Ids.CONDITIONALITY).getSpecifiedWithUnits();
							if ("retain".Equals(keepSpec))
							{
								block.space_after = block.get(Ids.SPACE_AFTER).get(Ids.OPTIMUM).getMps(block);
							}
						}

						int block_height = block.allocation_block_progression_dimension;

						// For example, 100000 available with bpd 80000 leaves 20000; a block with
						// space-before 5000 and height 18000 needs 23000 and takes the overflow
						// branch below.
						int heightRemainingInRegion = availableInBlockProgressionDimension - bpd;

						// When even the space-before cannot fit, the block overflows and is not
						// added to bpd.
						if (block.space_before > heightRemainingInRegion)
						{
							result.overflow = true;
						}
						else if (block.space_before + block_height > heightRemainingInRegion)
						{
							// combined height of this block plus its space before exceedes the space available
							if (region.getIsLimited())
							{
								Visibility visibility = region.getVisibility(rc);
								if (visibility.visible)
								{
									bpd += block.space_before;
									bpd += block.allocation_block_progression_dimension;
									last_block = block;
									if (!visibility.setExplicitly)
									{
										if (rc.Settings.LogContentOverflow)
										{
											Logger.getLogger().warning("content overflow in region '"+region.getName()+"', content will be visible, set overflow='hidden' on region to discard content");
										}
									}
								}
								else
								{
									if (rc.Settings.LogContentOverflow)
									{
										Logger.getLogger().warning("content overflow in region '" + region.getName() + "', content will be discarded, set overflow='visible' on region to retain content");
									}
									result.overflow = true;
								}
							}
							else
							{
								result.overflow = true;
							}
						}
						else
						{
							if (!block.getIsAbsolutelyPositioned())
							{
								bpd += block.space_before;
								bpd += block_height;
								last_block = block;
								result.overflow = false;

							}

						}
					}
				}
				i += 1;
			}
			// Both areas are resized after the loop, so their heights include every block that was
			// pushed, even the one that overflowed.
			if (nra != null)
			{
				nra.recalculateOwnBlockProgressionDimension(rc);
			}
			if (sra != null)
			{
				sra.recalculateOwnBlockProgressionDimension(rc);
			}
			return result;
		}

        /// <summary>
        /// Runs the break-finding visitor over the block and returns whether it found a page break,
        /// storing the column-break result in the field; a block that is not IVisitable is never
        /// visited and only the visitor's initial answers are used.
        /// </summary>
        public bool getContainsChildrenWithPageOrColumnBreaks(FORegion region, ObjectWithAttributes block, bool at_top_of_page, int current_column_number)
        {
            ColumnOrPageBreakFindingVisitor visitor = new ColumnOrPageBreakFindingVisitor(region, at_top_of_page, current_column_number);
            if (block is IVisitable)
            {
                ((IVisitable)block).accept(visitor);
            }
            _last_break_found_is_column_break = visitor.getBreakIsColumnBreak();
            return visitor.getFoundPageBreak();
        }

		/// <summary>
		/// Clears sol_set and refills it with candidate solutions for the stack's normal-flow area,
		/// returning which case applied: overflow, page_break, column_break, or undefined when the
		/// area fits whole or no branch matches.
		/// </summary>
		public old_format_result CreateSolutions(RenderingContext rc, AreaStack stack, int available_b_p_d, ExtendedList<Solution> sol_set, bool at_top_of_page, bool at_top_of_column, int current_column_number, bool ignore_keeps)
		{
			FORegion region = stack.getRegion();
			SpanReferenceArea sra = stack.getSpanReferenceArea();
			NormalFlowReferenceArea nfra = stack.getNormalFlowReferenceArea();

            old_format_result outcome = old_format_result.undefined;
            sol_set.clear();

			// The accept-nothing solution goes in first in every case, at the area's current
			// offset from the region, so even the early overflow return leaves one candidate.
			Solution sfBlank = new NormalFlowReferenceAreaSplittingSolution(nfra);
			sfBlank.setCumulativeBPD(nfra.getCumulativeOffsetFromRegionV(stack), false);
			sfBlank.accept_nothing = true;
			sfBlank.at_top_of_page = at_top_of_page;
			sol_set.push_back(sfBlank);

			int nfra_height = nfra.content_block_progression_dimension;

			// test for the negative edge case of space-before being too large to fit
			if (PositionAndSplitHelper.spaceBeforeDoesNotFit(((NormalFlowReferenceArea)nfra).space_before, available_b_p_d))
			{
                outcome = old_format_result.overflow;
				return outcome;
			}

			// A limited region always takes this branch, whatever its height.
			if (region.getIsLimited() || PositionAndSplitHelper.blockFits(rc, region, nfra_height, ((NormalFlowReferenceArea)nfra).space_before, available_b_p_d))
			{
				// if child nodes of the nfra contain page or column breaks
                if (getContainsChildrenWithPageOrColumnBreaks(region, nfra, at_top_of_page, current_column_number))
                {
					// where possible, force a split
					GetAreaContext context = new GetAreaContext(available_b_p_d, at_top_of_page, at_top_of_column);
					Solution ssSplit = new SpanReferenceAreaSplittingSolution(sra);

                    nfra.getPartialSolutions(rc, stack, ssSplit, context, current_column_number);

					if (ssSplit.getSubSolutionCount() > 0)
					{
						sol_set.add_range(ssSplit.getSubSolutions());
					}
                    if (_last_break_found_is_column_break)
                    {
                        outcome = old_format_result.column_break;
                    }
                    else
                    {
                        outcome = old_format_result.page_break;
                    }
				}
				else
				{
					// it fits, and there is no explicit page or column break
					Solution ssSolution = new NormalFlowReferenceAreaSplittingSolution(nfra);
					ssSolution.accept_entire_element = true;
					ssSolution.keep_with_next_or_prev_strength = 0;
					ssSolution.setCumulativeBPD(nfra.getCumulativeOffsetFromRegionV(stack) + nfra_height, false);
					sol_set.push_back(ssSolution);
				}
			}
			else if (PositionAndSplitHelper.blockCrossesEndOfRegion())
			{
				Solution nraPageSplit = new SpanReferenceAreaSplittingSolution(sra);
				GetAreaContext nraContext = new GetAreaContext(available_b_p_d, at_top_of_page, at_top_of_column);
				nfra.getPartialSolutions(rc, stack, nraPageSplit, nraContext, current_column_number);

				if (nraPageSplit.getSubSolutionCount() > 0)
				{
					sol_set.add_range(nraPageSplit.getSubSolutions());
				}
                outcome = old_format_result.overflow;
			}
            return outcome;
		}

        /// <summary>
        /// Builds solutions once, then, when floats are used, looks through them for float anchors;
        /// a float that lies outside the region lowers the available height, and CreateSolutions is
        /// run again with that height.
        /// </summary>
        public old_format_result Step2_GenerateSolutions(RenderingContext rc, AreaStack stack, int avail_b_p_d, ExtendedList<Solution> sol_set, bool at_top_of_page, bool at_top_of_column, int current_column_number, bool ignore_keeps)
		{
            old_format_result result = CreateSolutions(rc, stack, avail_b_p_d, sol_set, at_top_of_page, at_top_of_column, current_column_number, ignore_keeps);

            // Without floats the first result is returned as it is.
            if (!rc.getFloatsUsed())
                return result;

            if (sol_set == null || sol_set.empty()) return result;

			FORegion region = stack.getRegion();
			if (region == null)
			{
				return result;
			}

			int avail = avail_b_p_d;
			bool bShrinkBPD = false;
			ObjectWithAttributes table = stack.getReferenceArea();

			// Shared across all solutions, so an anchor that appears in several solutions is
			// handled only once.
			ExtendedList<object> floatAnchorsLaidOut = new ExtendedList<object>();
			// The loop ends after the first solution in which a float outside the region was met.
			for (int i1 = 0; !bShrinkBPD && i1 < sol_set.size(); i1++)
			{

				Solution sol = sol_set.getAt(i1);

				ExtendedList<object> floatAnchors = new ExtendedList<object>(); 
				FloatAnchorCollectorVisitor v = new FloatAnchorCollectorVisitor(floatAnchors);
				sol.accept(v);
				if (ExtendedList<object>.empty(floatAnchors))
				{
					continue;
				}

				ExtendedList<object> afterFloatsFound = new ExtendedList<object>();
				foreach (IFloatAnchor anchor in floatAnchors)
				{
					if (floatAnchorsLaidOut.contains(anchor))
					{
						continue;
					}
					floatAnchorsLaidOut.push_back(anchor);

					FOFloatBase foFloatBase = anchor.getFloat();
					if (foFloatBase == null)
					{
						continue;
					}
					// Floats with style before are skipped, as are floats not shorter than the
					// region, which are only logged.
					if (foFloatBase.getFloatStyle() == float_style.before)
						continue;
					if (!(foFloatBase.allocation_block_progression_dimension < region.allocation_block_progression_dimension))
					{
						Logger.getLogger().warning("float at "+foFloatBase.getXMLLocation()+" is taller than containing region");
						continue;
					}

					bool elementIsInsideRegion = TransformationHelper.getElementIsInsideRegion(region, foFloatBase);
					if (region != null)
					{
						if (!elementIsInsideRegion)
						{
							bShrinkBPD = true;
							ObjectWithAttributes floatNode = (ObjectWithAttributes)anchor;
							// Rotated floats still stop the outer loop but leave avail unchanged.
							int globalRotation = foFloatBase.getCumulativeRotationDegreesFromRegion();
							if (globalRotation!=0)
							{
								bShrinkBPD = true;
								continue;
							}
							// The anchor's region offset minus its own top offset, which is the
							// offset of its parent's top edge from the region.
							int global_y = floatNode.getCumulativeOffsetFromRegionV(null)- floatNode.allocation_offset_top_edge;

							// With the parent at the region top, a float that begins lower down
							// caps avail at the float's top; for example, a top of 12000 gives
							// avail min(avail, 12000).
							if (global_y == 0 && region.allocation_block_progression_dimension > foFloatBase.allocation_block_progression_dimension)
							{
								if (foFloatBase.allocation_offset_top_edge > 0)
								{
									avail = Math.Min(avail, foFloatBase.allocation_offset_top_edge);
								}
								else
								{
									afterFloatsFound.push_back(foFloatBase);
								}
							}

							// For example, avail 100000 and global_y 40000 lower avail to 40000.
							if (global_y > 0)
							{
								avail = Math.Min(avail, global_y);
                            }
						}
					}
                }
			}

			// The rerun replaces both the list and the result, and it is made only when some float
			// lowered avail.
			if (avail != avail_b_p_d)
			{
				sol_set.clear();
                bool isFirstAttempt = at_top_of_page;
                bool isLastAttempt = at_top_of_column;
                result = CreateSolutions(rc, stack, avail, sol_set, isFirstAttempt, isLastAttempt, current_column_number, ignore_keeps);
			}

			return result;
		}

		/// <summary>
		/// Removes the span area's last child, then rebuilds from the chosen solution: a whole-area
		/// solution puts the stack's normal-flow area back and overflows nothing, an accept-nothing
		/// solution leaves it out and sends all blocks to overflow, and any other case pushes the
		/// area returned by split and overflows whatever is left in blocks_para.
		/// </summary>
		public void splitAtBestSolution(RenderingContext rc, AreaStack stack, ExtendedList<object> overflow, Solution best, ExtendedList<BlockLevelNode> blocks, int current_column_number)
		{
			FORegion region = stack.getRegion();
			SubRegion sub_region = stack.getSubRegion();

			ExtendedList<object> blocks_para = new ExtendedList<object>(blocks);
			SpanReferenceArea sra = stack.getSpanReferenceArea();
			NormalFlowReferenceArea nfra = stack.getNormalFlowReferenceArea();

			// remove the nfra from the sra
			NormalFlowReferenceArea to_split = sra.remove_last();

			// split the bit of the nfra, and return it
			if (best.accept_entire_element)
			{
				// the entire nfra fitted, so put it back
				sra.push_back(nfra);
				// Nothing is left to overflow once the whole area has been kept.
				blocks_para.clear();
			}
			else if (best.accept_nothing)
			{
				// nothing from the nfra could be accepted
				if (overflow != null && !blocks_para.empty())
				{
					// The area is not put back here, so this span area loses the normal-flow area
					// entirely.
					overflow.add_range(blocks_para);
				}
			}
			else
			{
				// split the nfra at the appropriate points

				NormalFlowReferenceArea split_nfra = (NormalFlowReferenceArea)nfra.split(rc, stack, region, best, blocks_para, current_column_number);
				
				sra.push_back(split_nfra);
				if (overflow != null && !blocks_para.empty())
				{
					overflow.add_range(blocks_para);
				}
			}

			// The span area's height is recalculated from the children it now holds.
			sra.recalculateOwnBlockProgressionDimension(rc);
		}

		/// <summary>
		/// Builds a zero-height normal-flow area for column colno; in a multi-column region it is
		/// moved to that column's x offset and given the column width, otherwise it keeps the span
		/// area's copied geometry. With add_to_sra false it is returned without a parent list
		/// entry, so the caller must attach it.
		/// </summary>
		public NormalFlowReferenceArea createNRA_MultiColumn(RenderingContext rc, AreaStack stack, int colno, bool add_to_sra)
		{
			SpanReferenceArea sra = stack.getSpanReferenceArea();
			NormalFlowReferenceArea nra = new NormalFlowReferenceArea(rc);
			bool inherit_transform_rules_to_descendents = true;
			bool inherit_transform_rules_from_parent = false;
			nra.setAreaFieldsAndColorsFrom(sra, inherit_transform_rules_to_descendents, inherit_transform_rules_from_parent).setParent(sra);
			nra.transform_basis = transformation_basis.parent_object;
			FORegion region = stack.getRegion();
			if (region.getIsMultiColumn())
			{
				int colx_start = region.getXOffsetForColumn(colno);
				int col_width = region.getColumnWidth(false);
				nra.allocation_offset_left_edge = colx_start;
				nra.allocation_ipd = col_width;
				nra.content_ipd = nra.allocation_ipd;
			}

			AbstractFlowOrStaticContent afos = rc.getCurrentFlowOrStaticContent();
			if (afos != null)
			{
				nra.appendAttributesFrom(afos);
			}
			nra.allocation_block_progression_dimension = 0;
			nra.content_block_progression_dimension = 0;
			nra.setColumnNumber(colno);
			if (add_to_sra)
			{
				sra.push_back(nra);
			}
			return nra;
		}

		/**
		 * Identifies the attempt with the highest combined page split
		 * and footnote score.
		 *
		 * If scores are identical, uses the first one that was registered
		 *
		 * @param possibles list of Attempts
		 * @return best choice of attempt, or null if none found
		 */
		public Attempt getBestAttempt(ExtendedList<Attempt> possibles)
		{
			Attempt bestAttempt = null;
			foreach (Attempt a in possibles)
			{
				if (bestAttempt == null)
				{
					bestAttempt = a;
				}
				else
				{
					// Strict less-than keeps the earlier attempt on ties: 900 + 200 against 1000 +
					// 100 keeps the first; each compared attempt needs a non-null
					// pageSplitSolution.
					if (bestAttempt.pageSplitSolution.score_overall + bestAttempt.additional_score_for_foonotes < a.pageSplitSolution.score_overall + a.additional_score_for_foonotes)
					{
						bestAttempt = a;
					}
				}
			}
			return bestAttempt;
		}

		/// <summary>
		/// Returns the same instance so calls can be chained; null passes straight through.
		/// </summary>
		public Solution trim(Solution solution)
		{
			if (solution != null)
			{
				m_solutionEvaluator.trim(solution);
			}
			return solution;
		}

        /// <summary>
        /// Builds one tall single-column body region as long as all columns together and one column
        /// wide, and sizes its main area to fill it.
        /// </summary>
        public FORegion buildLongRegion(RenderingContext rc, FORegion region)
        {
            FORegion long_region = new FORegionBody(rc, "long-region", eRegionType.body, 1);
            long_region.setParent(region.getParent()).setAreaFieldsAndColorsFrom(region, true, true);
            long_region.constructChildAreas(rc);

            // For example, a region 200000 high with 3 columns gives a length of 600000.
            int length = region.allocation_block_progression_dimension * region.getColumnCount();
            long_region.content_block_progression_dimension = long_region.allocation_block_progression_dimension = length;

            long_region.content_ipd = long_region.allocation_ipd = region.getColumnWidth(false);

            MainReferenceArea mra = long_region.getMainReferenceArea();
            // The main area copies its fields from the original main area, then is moved to the
            // top-left and sized to fill the long region.
            mra.setAreaFieldsAndColorsFrom(region.getMainReferenceArea(), true, false);
            mra.allocation_offset_top_edge = 0;
            mra.allocation_offset_left_edge = 0;
            mra.content_offset_top_edge = 0;
            mra.content_offset_left_edge = 0;

            mra.content_block_progression_dimension = mra.allocation_block_progression_dimension = long_region.allocation_block_progression_dimension;

            mra.content_ipd = mra.allocation_ipd = long_region.allocation_ipd;

            FootnoteReferenceArea fra = long_region.getFootnoteReferenceArea();
            fra.setAreaFieldsAndColorsFrom(region.getFootnoteReferenceArea(), true, false);

            fra.content_block_progression_dimension = fra.allocation_block_progression_dimension = length;

            // The footnote area takes the original region's full width, not the column width used
            // for the main area.
            fra.content_ipd = fra.allocation_ipd = region.allocation_ipd;

            return long_region;
        }

        /// <summary>
        /// Appends the blocks of every set after current_pos to overflow, in order; the set at
        /// current_pos is left out, so for 4 sets and current_pos 1 only sets 2 and 3 are added,
        /// and for the last position nothing is.
        /// </summary>
        public void addAllRemainingSRASetsToOverflow(ExtendedList<ExtendedList<BlockLevelNode>> sra_sets, int current_pos, ExtendedList<object> overflow)
        {
            for (int i2 = current_pos + 1; i2 < sra_sets.size(); i2++)
            {
                ExtendedList<BlockLevelNode> remaining_block_list = sra_sets.getAt(i2);
                overflow.add_range(remaining_block_list);
            }
        }
	}
}
