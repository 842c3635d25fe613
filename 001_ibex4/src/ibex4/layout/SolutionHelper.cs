using System;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tableandcaption;
using ibex4.formattingobjects.tables;
using ibex4.logging;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.layout {
	/// <summary>
	/// Creates partial solutions for block-level objects laid out vertically or
	/// horizontally, and splits those objects according to a chosen solution.
	/// The behaviour specific to each kind of object is supplied through a
	/// SolutionHelperAdaptor.
	/// </summary>
class SolutionHelper {

	/// <summary>
	/// The solution accepts the whole block, ending at its offset from the region plus its BPD,
	/// e.g. offset 1000 + BPD 250 gives 1250.
	/// </summary>
	public Solution makeSolForEmptyBlock(AreaStack stack, SolutionHelperAdaptor adaptor, ObjectWithAttributes block) {
		Solution sol = adaptor.getClassSpecificSolution();
		sol.setCumulativeBPD(block.getCumulativeOffsetFromRegionV(stack) + block.allocation_block_progression_dimension,block.getIsAbsolutelyPositioned());
		sol.accept_entire_element = true;
		return sol;
	}
	/// <summary>
	/// True if the span area covers all columns, or if the normal flow area is column 0. A null nra
	/// is false unless the span covers all columns.
	/// </summary>
	private bool getAtTopOfFirstOrOnlyColumn(SpanReferenceArea sra, NormalFlowReferenceArea nra) {
		if (sra is SpanReferenceArea_All) {
			// ok, at top of mra
			return true;
		} else if (nra != null && nra.getColumnNumber() == 0) {
			// ok, at top of mra
			return true;
		}
		return false;
	}

	/// <summary>
	/// The at-top-of-page and at-top-of-column branches apply the same rules. A column break there
	/// is dropped. A page, even or odd break is kept if the region has several span areas or if we
	/// are not at the top of the first column. Even and odd breaks are also kept when the current
	/// page has the wrong parity. Elsewhere on the page the break passes through unchanged.
	/// </summary>
	private BreakType getTerminatingBreakType(SubRegion mra, 
	    SpanReferenceArea sra,
	    NormalFlowReferenceArea nra,
	    bool at_top_of_page,
	    bool at_top_of_column,
	    BreakType break_type_before,
	    bool current_page_is_even) {
		BreakType terminating_break_type = BreakType.None;
	    if (at_top_of_page) {
						if (break_type_before == BreakType.column) {
							terminating_break_type = BreakType.None;
						} else if (break_type_before == BreakType.page_before) {
							if (mra.getSpanReferenceAreaCount() > 1) {
								// we're multi-column and not yet in the last mra,
								// so we're going to treat text as if we're in the last mra
								// we use a terminating break type
								// of page_before because that
								// will signal the need to make an entirely new page
								terminating_break_type = BreakType.page_before;
							} else if (getAtTopOfFirstOrOnlyColumn(sra, nra)) {
								terminating_break_type = BreakType.None;
							} else {	
								terminating_break_type = BreakType.page_before;
							}	
						} else if (break_type_before == BreakType.even_page) {
							if (!current_page_is_even) {
								terminating_break_type = BreakType.even_page;
							} else {

								if (mra.getSpanReferenceAreaCount() > 1) {
									// we're multi-column and not yet in the last mra,
									// so we're going to treat text as if we're in the last mra.
									// if we're on an even page, use a terminating break
									// type of even_page because that will
									// signal the need to make an entirely new page
									terminating_break_type = BreakType.even_page;
								} else if (getAtTopOfFirstOrOnlyColumn(sra, nra)) {
									terminating_break_type = BreakType.None;
								} else {						
									terminating_break_type = BreakType.even_page;
								}
							}
						} else if (break_type_before == BreakType.odd_page) {
							if (current_page_is_even) {
								terminating_break_type = BreakType.odd_page;
							} else {
								
								if (mra.getSpanReferenceAreaCount() > 1) {
									// we're multi-column and not yet in the last mra,
									// so we're going to treat text as if we're in the last mra.
									// if we're on an odd page, use a terminating break
									// type of odd_page because that will
									// signal the need to make an entirely new page
									terminating_break_type = BreakType.odd_page;
								} else if (getAtTopOfFirstOrOnlyColumn(sra, nra)) {
									// ok, at top of mra
									terminating_break_type = BreakType.None;
								} else {								
									terminating_break_type = BreakType.odd_page;
								}
								
							}
						}


					} else if (at_top_of_column) {
						if (break_type_before == BreakType.column) {
							terminating_break_type = BreakType.None;
						} else if (break_type_before == BreakType.page_before) {
							if (mra.getSpanReferenceAreaCount() > 1) {
								// we're multi-column and not yet in the last mra,
								// so we're going to treat text as if we're in the last mra
								// we use a terminating break type of 
								// page_before because that
								// will signal the need to make an entirely new page
								terminating_break_type = BreakType.page_before;
							} else if (getAtTopOfFirstOrOnlyColumn(sra, nra)) {
								terminating_break_type = BreakType.None;
							} else {	
								terminating_break_type = BreakType.page_before;
							}	
						} else if (break_type_before == BreakType.even_page) {
							if (!current_page_is_even) {
								terminating_break_type = BreakType.even_page;
							} else {

								if (mra.getSpanReferenceAreaCount() > 1) {
									// we're multi-column and not yet in the last mra,
									// so we're going to treat text as if we're in the last mra.
									// if we're on an even page, use a terminating break
									// type of even_page because that will
									// signal the need to make an entirely new page
									terminating_break_type = BreakType.even_page;
								} else if (getAtTopOfFirstOrOnlyColumn(sra, nra)) {
									terminating_break_type = BreakType.None;
								} else {						
									terminating_break_type = BreakType.even_page;
								}
							}
						} else if (break_type_before == BreakType.odd_page) {
							if (current_page_is_even) {
								terminating_break_type = BreakType.odd_page;
							} else {
								
								if (mra.getSpanReferenceAreaCount() > 1) {
									// we're multi-column and not yet in the last mra,
									// so we're going to treat text as if we're in the last mra.
									// if we're on an odd page, use a terminating break
									// type of odd_page because that will
									// signal the need to make an entirely new page
									terminating_break_type = BreakType.odd_page;
								} else if (getAtTopOfFirstOrOnlyColumn(sra, nra)) {
									// ok, at top of mra
									terminating_break_type = BreakType.None;
								} else {						
									
									terminating_break_type = BreakType.odd_page;
								}
								
							}
						}

					} else {
					// Not at the top of a page or column, so a break cannot be absorbed by the
					// current position and passes through.
					if (break_type_before == BreakType.column) {
                        // force new column break for our children
                        terminating_break_type = BreakType.column;
                    } else {
                        terminating_break_type = break_type_before;
                    }
				}
		return terminating_break_type;

	    }


	
	/// <summary>
	/// Generates partial solutions for the children of the block when they are laid out vertically.
	/// For a child which cannot be split, an accept-the-entire-child solution is generated instead.
	/// </summary>
	/// <param name="sol">The solution to which the partial solutions are added as children.</param>
	/// <param name="context">The context from which to access the available height, in which we will
	/// consider these decisions.</param>
	public void createPartialSolutionsForVerticalLayout(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, SolutionHelperAdaptor adaptor, int current_column_number)
	{
		// Adds to sol one candidate page end after each child that fits, followed by the partial
		// solutions of the first child that does not fit. If none apply, nothing is added.
		ObjectWithAttributes block = adaptor.getBlock();
		FORegion fo_region = (FORegion)stack.getRegion();
		adaptor.preprocess();

		// if widows or orphans is in use, make sure the block will require at least
		// widow + orphans.  if it won't, there is no point in using this context at all,
		// because widows + orphans cannot be satisfied in it
		if (adaptor.getWidowsOrphansPreventSplit(context.clipping)) {
			bool ok = false;
			if (adaptor.getChildElementsSize() > 1) {
				int w = block.getWidows();
				int o = block.getOrphans();
				int offset = 0;
				int sum = 0;
				while (offset < (w+o) && offset < adaptor.getChildElementsSize()) {
					ObjectWithAttributes obj = adaptor.getChildElementAt(offset);
					// for now at least, we're only going to consider FOLine.
					// It does not appear that the line always has a known size
					if (obj is FOLine) {
						sum += obj.allocation_block_progression_dimension;
					} else {
						break;
					}
					offset++;
				}
				if (fo_region != null) {
					if (sum > fo_region.allocation_block_progression_dimension) {
						ok = true;
					}
				}
			}
			if (ok == false) {
				return;
			}
		}

		// An empty block gets a single whole-block solution, and the children loop never runs.
		if (adaptor.empty()) {
			SolutionHelper helper = new SolutionHelper();
			sol.addChild(helper.makeSolForEmptyBlock(stack, adaptor, adaptor.getBlock()));
			return;
		}


		int mps = context.getMps();
		bool repeat_rows_after_split = adaptor.getHeadersAreFixed();
		bool always_split = adaptor.getAlwaysUseSplitCode();
		BreakType terminating_break_type = BreakType.None;

		ExtendedList<object> children_to_keep_with_next = new ExtendedList<object>();
		int children_processed = 0;
		   
		int sum_of_children = 0;
		NormalFlowReferenceArea nra = stack.getNormalFlowReferenceArea();
		SpanReferenceArea sra = stack.getSpanReferenceArea();
		SubRegion mra = stack.getSubRegion();
		int page_number_physical = rc.getPageNumberPhysical();
		// we're working from zero
		bool current_page_is_even = ((page_number_physical % 2) == 0);				

		Solution sol1 = null;

		// No children means no solutions are added to sol.
		if (adaptor.getChildElementsSize() < 1) {
			return; // nothing to lay out
		}

		// this stores the number of rows we want to keep together with current row
		int num_rows_to_keep_with_current_row = 0;
		// The orphans value must be in context before the orphans checks in the loop read it.
		adaptor.populateWidowOrphanValues(context);

		// true while only lines have been seen so far
		bool first_element = true;
		bool not_yet_split = !block.getHasBeenSplit();

		GetAreaContext local_context;
		int i = 0;
		BlockOrInlineLevelNode child = null;
		// The next child is at i + held count, because held keep-with-next children are not yet
		// counted in i. When always_split is set the loop is skipped, and only the split of child
		// 0 below is tried.
		while (!always_split && adaptor.getChildElementsSize() - (i + children_to_keep_with_next.size()) > 0) {

			
			BreakType child_break_type_before = BreakType.None;
			BreakType child_break_type_after = BreakType.None;
			ObjectWithAttributes next_child_object = null;
			int child_index = i + children_to_keep_with_next.size();
			child = (BlockOrInlineLevelNode)adaptor.getChildElementAt(child_index);
			if (child_index + 1 < adaptor.getChildElementsSize()) {
				next_child_object = adaptor.getChildElementAt(child_index + 1);
			}
			int BPD_of_child = child.allocation_block_progression_dimension;
			int additional_cost_if_last_element = child.getAdditionalCostIfLastElementOnPage(not_yet_split);
			if (child is BlockLevelNode) {
				BlockLevelNode block_child = (BlockLevelNode)child;
				// The space before and after a block takes room on the page, so it is part of the
				// fit test.
				BPD_of_child += block_child.space_before;
				BPD_of_child += block_child.space_after;
				child_break_type_before = block_child.getPageOrColumnBreakBefore();
				int span_count = child.getSpan();
				// A child that spans columns but cannot fit in the columns left gets a page break
				// before it. For example, column 2 of 3 with span 2 gives 4 > 3.
				if (span_count > 1 && span_count < int.MaxValue
				    && fo_region.getColumnCount() > 1) {
				    if (current_column_number + span_count > fo_region.getColumnCount()) {
				        child_break_type_before = BreakType.page_before;
				    }
				}
				child_break_type_after = block_child.getPageOrColumnBreakAfter();
			}
			if (child.getIsAbsolutelyPositioned()) {
				// Absolutely positioned children take no space in the flow.
				BPD_of_child = 0;
			}
			
			bool at_top_of_page = context.getAtTopOfPage();
			bool at_top_of_column = context.getAtTopOfColumn();
			BreakType break_type_before = child_break_type_before;
			// This is recomputed for every child from that child's own break-before.
			terminating_break_type = getTerminatingBreakType(mra,
			    sra,
			    nra,
			    at_top_of_page,
			    at_top_of_column,
			    break_type_before,
			    current_page_is_even);

			bool context_to_fit_entire_child = false;
			if (child.getIsAbsolutelyPositioned()) {
			    context_to_fit_entire_child = true;
			} else {
			    // note lack of horizontal space is not an issue here;
			    context_to_fit_entire_child = (mps >= (sum_of_children + BPD_of_child + additional_cost_if_last_element));
			    if (context_to_fit_entire_child
			        && child is FOTableRow) {
			        // if the height of the row with full height cells is
			        // greater than the height of the row, that height
			        // has to fit as well
			        FOTableRow fotr = (FOTableRow)child;
			        // A row whose full-height cells make it taller than its BPD must fit at that
			        // taller height instead.
			        int remaining_mps = mps - (sum_of_children + BPD_of_child + additional_cost_if_last_element);
			        int packed_height = fotr.getHeightWithFullHeightCells(rc, remaining_mps);
			        if (packed_height > BPD_of_child) {
			            context_to_fit_entire_child = (mps >= (sum_of_children + packed_height + additional_cost_if_last_element));
			        }
			    }
			}
			       
			// now we have to decide if we can use partial solutions based
			// on siblings with keep with next (including the case where we're at the terminating break)
			if (terminating_break_type == BreakType.None && context_to_fit_entire_child) {

			    bool we_intend_to_use_it = false;

			    if (children_processed > 0 && BPD_of_child < children_processed) {			        
			        we_intend_to_use_it = false;
			        children_processed -= BPD_of_child;
			    } else if (context.getAtTopOfPage()) {
			        // if we're at the top of the page, we're using it no matter what
			        we_intend_to_use_it = true;
			    } else if (num_rows_to_keep_with_current_row > 0) {
			        we_intend_to_use_it = false;
			    } else if (first_element && child is FOLine && child_index + 1 < context.orphans) {			        
			        we_intend_to_use_it = false;
			    } else if (adaptor.getRemainingLinesAreNotEnoughForWidows(child_index)) {
			        we_intend_to_use_it = false;
			    } else {
			        // we've passed all of the other checks; the last one is
			        // whether there are pending rowspans which force us
			        // to keep rows together
			        int pending_rowspan = adaptor.getPendingRowspanForCellsWhichHaveKeepTogether(rc, child, context.getMps());
			        if (pending_rowspan > 0) {
			            num_rows_to_keep_with_current_row = Math.Max(num_rows_to_keep_with_current_row, pending_rowspan);
			        }

			        if (num_rows_to_keep_with_current_row > 0) {
			            we_intend_to_use_it = false;
			        } else if (child.getHasKeepWithNextWithinPageOrColumn()) {                                                     
			            we_intend_to_use_it = false;
			        } else if (next_child_object != null && next_child_object.getKeepWithPrevStrength() != 0) {
			            we_intend_to_use_it = false;
			        } else {
			            we_intend_to_use_it = true;
			        }
			    }

			    if (we_intend_to_use_it) {									

					if (child is BlockLevelNode) {
                        BlockLevelNode child_block = (BlockLevelNode)child;
                        // Only column, page-before and page-after breaks inside the child change
                        // the outcome here.
                        BreakType btt = PositionAndSplitHelper.containsChildrenWithPageOrColumnBreaks(rc, child_block, at_top_of_page, at_top_of_column);
                        if (btt == BreakType.column) {
							terminating_break_type = btt;
						} else if (btt == BreakType.page_before) {
							terminating_break_type = btt;
						} else if (btt == BreakType.page_after) {
							terminating_break_type = btt;
						}
                    }
    
					// This solution ends the page after this child. Earlier children, held
					// children and the child itself are all fully accepted, and i moves past them.
					if (terminating_break_type == BreakType.None) {
					    
						sol1 = adaptor.getClassSpecificSolution();
						sol1.setCumulativeBPD(child.getCumulativeOffsetFromRegionV(stack) + child.allocation_block_progression_dimension, child.getIsAbsolutelyPositioned());
						// add the items up to the break (all fully accepted)
						sol1.addFullyAcceptedBlocks(adaptor,i);
						sol1.addFullyAcceptedBlocks(children_to_keep_with_next, children_to_keep_with_next.size());
						i += children_to_keep_with_next.size();
						children_to_keep_with_next.clear();
						sol1.addFullyAcceptedBlock(child);
						i++;

						sol.addChild(sol1);

						bool processed_spacebefore = false;
						// children_to_keep_with_next was cleared just above, so this test depends
						// only on the page position and the column number.
						if (context.getAtTopOfPage() && ibex4.formattingobjects.ExtendedList<object>.empty(children_to_keep_with_next)) {
						    if (nra != null && nra.getColumnNumber() > 0) {
						        sol1.keep_with_next_or_prev_strength = child.getKeepWithNextStrength();
						        processed_spacebefore = true;
						    }
						}
		
						// we set up the keep_with_next command on the bottom of the page
						if (! processed_spacebefore) {
						    // With the held list just cleared, the count is 0 or 1.
						    sol1.keep_with_next_blocks_count = children_to_keep_with_next.size();
						    if (child.getKeepWithNextOnPageOrColumn()) {
						        sol1.keep_with_next_blocks_count++;
						    } else if (next_child_object != null && next_child_object.getKeepWithPrevWithinColumn()) {
						        sol1.keep_with_next_blocks_count++;
						    }
						}

						// children_processed goes back to zero once a child is placed.
						children_processed = 0;
					} else {

					    // The child has a break inside it, so it supplies partial solutions that
					    // follow the already accepted children. terminating_break_type is set
					    // here, so the loop ends at the check below.
					    local_context = new GetAreaContext(context);

					    local_context.setMps(mps);
					    local_context.setAtTopOfPage(context, sol);
					    local_context.parent = block;
					    adaptor.populateWidowOrphanValues(local_context);

						Solution sol2 = adaptor.getClassSpecificSolution();
						sol2.addFullyAcceptedBlocks(adaptor,i);
						sol2.addFullyAcceptedBlocks(children_to_keep_with_next, children_to_keep_with_next.size());

						ibex4.interfaces.SupportsPartialSolutions spscn =
							(ibex4.interfaces.SupportsPartialSolutions)child;

						// sol2 gets all of the fully-accepted children
						// and all partial solutions of child.
						spscn.getPartialSolutions(rc, stack, sol2, local_context, current_column_number);
						// sol2 is only added if the child produced something, and only then does
						// the position stop being the top.
						if (sol2.getSubSolutionCount() > 0) {
							sol.addChild(sol2);

							context.setAtTopOfPage(false).setAtTopOfColumn(false);
						}
					}
				} else {
					// we don't want this child to end the page, so it is
					// kept with the next one; the solution records the
					// strength of the keep so that it can be weighed later

					children_to_keep_with_next.push_back(child);
					sol1 = adaptor.getClassSpecificSolution();
					sol1.setCumulativeBPD(child.getCumulativeOffsetFromRegionV(stack) + child.allocation_block_progression_dimension, child.getIsAbsolutelyPositioned());
					sol1.keep_with_next_blocks_count = children_to_keep_with_next.size();
					sol1.addFullyAcceptedBlocks(adaptor,i);
					sol1.addFullyAcceptedBlocks(children_to_keep_with_next, children_to_keep_with_next.size());						

					// if we're unable to satisfy the rowspan requirement
					// this early, we definitely have to forego
					// splitting and go directly to the next level
					sol1.unsatisfied_rowspan_requirement = num_rows_to_keep_with_current_row - 1;

					int keep_with_next_strength = child.getKeepWithNextStrength();
					int keep_with_prev_strength = 0;
					if (next_child_object != null) {
					    keep_with_prev_strength = next_child_object.getKeepWithPrevStrength();
					}
					sol1.keep_with_next_or_prev_strength = Math.Max(keep_with_next_strength, keep_with_prev_strength);					
					
					// A break inside the leading orphan lines or the trailing widow lines is given
					// a strength of at least 999999.
					if (first_element && child is FOLine && child_index < context.orphans) {
					    sol1.keep_with_next_or_prev_strength = Math.Max(sol1.keep_with_next_or_prev_strength, 999999);
					} else if (adaptor.getRemainingLinesAreNotEnoughForWidows(child_index)) {
						sol1.keep_with_next_or_prev_strength = Math.Max(sol1.keep_with_next_or_prev_strength, 999999);
					}


					sol.addChild(sol1);
				}

			    // The top-of-page and top-of-column flags survive only zero-height children, such
			    // as absolutely positioned ones.
			    if (context.getAtTopOfPage()) {
				context.setAtTopOfPage(BPD_of_child <= 0).setAtTopOfColumn(BPD_of_child <= 0);
			    } else if (context.getAtTopOfColumn()) {
				context.setAtTopOfColumn(BPD_of_child <= 0);
			    }

			    if (!child.getIsAbsolutelyPositioned()) {
				sum_of_children += BPD_of_child;
			    }

			    // A break after the child ends the loop and becomes the terminating break.
			    if (child_break_type_after != BreakType.None) {
				terminating_break_type = child_break_type_after;
				break;
			    }

			    if (terminating_break_type != BreakType.None) {
				break;
			    }
			} else {
				// we don't have enough space to continue, because
				// this child might be too big;
				// we could do a more complex number considering
				// fractions of pages, widows and orphans, etc.
				// but we assume a simple algorithm for now.

				break;
			}

			// The keep-together count drops by one row for each child handled.
			if (num_rows_to_keep_with_current_row > 0) {
				num_rows_to_keep_with_current_row--;
			}

			// The orphans rule applies only to lines before the first non-line child.
			if (first_element && !(child is FOLine)) {
				first_element = false;
			}

		     
		} // end loop over children

		// mark the last sub-solution with the terminating break
		if (terminating_break_type != BreakType.None) {
		    // The terminating break is recorded on the last candidate, which is where the page
		    // ends.
		    if (sol != null && sol.getSubSolutionCount() > 0) {
			Solution last_sub_solution = (Solution)sol.getSubSolutions().last();
			last_sub_solution.terminating_break_type = terminating_break_type;
		    }
		} else {


		// The first child that did not fit is asked for partial solutions, in the space left after
		// the accepted children.
		if (adaptor.getChildElementsSize() > i + children_to_keep_with_next.size()) {
			// there is a child which did not fit entirely; if it can
			// be split, we ask it for its partial solutions
			int oi = i + children_to_keep_with_next.size();
			child = (BlockOrInlineLevelNode)adaptor.getChildElementAt(oi);
			if (adaptor.getTypeCannotBeSplit(child)) {
				return;
			}
			if (!adaptor.shouldTryAndSplitRow(rc, i, children_to_keep_with_next.size(), mps, context)) {
				return;
			}
			
			if (!(child is ibex4.interfaces.SupportsPartialSolutions)) {
				Logger.getLogger().info
						(child.GetType().Name +
						 " does not support SupportsPartialSolutions");
			} else {

				ibex4.interfaces.SupportsPartialSolutions spsof_child =
				    (ibex4.interfaces.SupportsPartialSolutions)child;

				local_context = new GetAreaContext(context);

				// For example, mps 500 with 300 already used leaves 200.
				local_context.setMps(mps - sum_of_children);

				if (child is FOTableRow) {
					// we decided not to worry too much about 100% precision on the headers
					local_context.reduceMpsBy(child.getAdditionalCostIfLastElementOnPage(not_yet_split));
				}
				local_context.setAtTopOfPage(context, sol);
				local_context.parent = block;
				adaptor.populateWidowOrphanValues(local_context);

				// add to solution
				Solution solution_for_terminating_block = adaptor.getClassSpecificSolution();
				solution_for_terminating_block.addFullyAcceptedBlocks(adaptor,i);
				solution_for_terminating_block.addFullyAcceptedBlocks(children_to_keep_with_next, children_to_keep_with_next.size());
				// Once any child is accepted before it, the split child is no longer at the top of
				// the page.
				if ((i + children_to_keep_with_next.size()) > 0) {
				    // we're no longer at the top of the page once
				    // other children have been accepted
				    local_context.setAtTopOfPage(false);
				}
				spsof_child.getPartialSolutions(rc, stack, solution_for_terminating_block, local_context, current_column_number);
				int extra_cost_of_header = 0;

				if (solution_for_terminating_block.getSubSolutionCount() > 0) {

					if (!repeat_rows_after_split && !always_split
					    && child is FOTableRow) {
						FOTableRow fotr = (FOTableRow)child;
						int this_header_height = 0;
						int last_footer_height = 0;

						// the height we're looking
						// for is the previous row's header height
						if (oi > 0) {
						    FOTableRow previous_row =
							(FOTableRow)adaptor.getChildElementAt(oi-1);

						    this_header_height = previous_row.getPrevailingHeaderHeight();
						    last_footer_height = previous_row.getPrevailingFooterHeight();

						}

						// here's the row we actually want the height of
						int next_header_height = fotr.getPrevailingHeaderHeight();
						int next_footer_height = fotr.getPrevailingFooterHeight();

						int next_height =
						    next_footer_height + next_header_height - this_header_height + last_footer_height;

						extra_cost_of_header = next_height;
					}

					// add the partial solutions
					sol.addChild(solution_for_terminating_block);
					// After a split candidate is added, later layout is not at the top of the
					// page.
					context.setAtTopOfPage(false);
				}
			}
		    }
		}
	}

		/// <summary>
		/// A block that has already been split is marked as a middle part; otherwise it is marked
		/// as the head.
		/// </summary>
		private static void setLeadingTrailingFlagsOnHead(ObjectWithAttributes block, ObjectWithAttributes head) {
			if (block.getHasBeenSplit()) {
				head.setPart(ePart.middle);
			} else {
				head.setPart(ePart.head);
			}
		}

		/// <summary>
		/// Moves the fully accepted children of the best solution to the head,
		/// then splits the first remaining child according to the first
		/// sub-solution and adds the resulting head part to the head.
		/// </summary>
		private bool performSimpleSplit(RenderingContext rc,
					      AreaStack stack,
					      FORegion region,
					      Solution best,                              
					      SolutionHelperAdaptor adaptor,
						  ExtendedList<object> regionUnpositionedBlocks,
						  BlockLevelNode head,
						  int current_column_number) {
			bool return_value = false;
			// Moves children from the front into head, as many as best fully accepted, and stops
			// early if the block runs out. Whatever child is first afterwards is the one to split.
			for (int i = 0; !adaptor.empty() && i < best.fully_accepted_blocks_collection.size(); i++) {
				ObjectWithAttributes owa = adaptor.remove_first();
				adaptor.addChildElementToHeadElement(head, owa);
				owa.setParent(head);
				if (adaptor.updateUnpositionedBlockList()) {
					regionUnpositionedBlocks.remove(owa);
				}
			}
			// Only the first sub-solution is used, and it is applied to the first child that
			// remains.
			if (best.getSubSolutionCount() > 0) {
				ExtendedList<object> sol_children = best.getSubSolutions();
				Solution sol_child = (Solution)sol_children.first();
				ObjectWithAttributes obj_child = adaptor.first();
				
				if (obj_child is BlockLevelNode) {

					BlockLevelNode fon_child = (BlockLevelNode)obj_child;
					BlockLevelNode fon_head = fon_child.split(rc, stack, region, sol_child, regionUnpositionedBlocks, current_column_number);

					// Returns true only when the split produced a head part. The caller passes
					// this on as header_and_footers_are_done.
					if (fon_head != null) {
						adaptor.addChildElementToHeadElement(head, fon_head);
						fon_head.setParent(head);
						return_value = true;
					}
				}
			}

			return return_value;
		}

		/// <summary>
		/// Returns a new head of the block's class holding everything that goes on this page. The
		/// moved children are removed from the block through the adaptor.
		/// </summary>
		public BlockLevelNode splitForVerticalLayout(RenderingContext rc,
						   AreaStack stack,
						   FORegion region,
						   Solution best,
					       SolutionHelperAdaptor adaptor,
						   ExtendedList<object> regionUnpositionedBlocks,
						   int current_column_number) {
			ObjectWithAttributes element = adaptor.getBlock();
			bool header_and_footers_are_done = false;
			BlockLevelNode head = (BlockLevelNode)adaptor.createObjectOfSameClass(rc);
			head.initialiseHead(element);
			setLeadingTrailingFlagsOnHead(element, head);
			if (element is FOBlock) {
				header_and_footers_are_done =
				    performSimpleSplit(rc, stack, region, best, adaptor, regionUnpositionedBlocks, head, current_column_number);
            } else {
                header_and_footers_are_done =
		          performSimpleSplit(rc, stack, region, best, adaptor, regionUnpositionedBlocks, head, current_column_number);
			}

			if (head != null) {
				// Footnotes are moved before floats are removed, and both happen before post-split
				// processing.
				adaptor.moveFootnotes(head);
				adaptor.postSplitFloatRemoval(rc, stack, region, head);
				adaptor.postSplitProcessing(rc, stack, region, head, header_and_footers_are_done, current_column_number);
			}
			return head;
		}
		
		
		/// <summary>
		/// The children sit side by side and each gets the full mps. If any child that does not
		/// fit, or that has a break inside it, yields no candidate, nothing is added to sol.
		/// </summary>
		public void createPartialSolutionsForHorizontalLayout(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, SolutionHelperAdaptor adaptor, int current_column_number)
		{
		    ObjectWithAttributes block = adaptor.getBlock();
		    adaptor.preprocess();
		
		    if (adaptor.empty()) {
			return;
		    }
		    
		    // call defined by classes which call back into this one to
		    // weed out cases which are not possible or work correctly
		    // right now
		    if (! adaptor.getAllElementsCanBeSplit(rc, context)) {
			return;
		    }
		    
		    int mps = context.getMps();
		    GetAreaContext local_context = new GetAreaContext(context);
		    local_context.setMps(mps);
		    local_context.setAtTopOfPage(context, sol);
		    Solution new_parent = adaptor.getClassSpecificSolution();
		    // the children are laid out side by side, and each of them
		    // gets the full space of the parent
		    
		    ExtendedList<BlockLevelNode> children = new ExtendedList<BlockLevelNode>();
		    // Only table rows, horizontal table-and-caption objects and list items have
		    // side-by-side children. Any other type throws.
		    if (block is FOTableRow) {
			FOTableRow fotr = (FOTableRow)block;
			ExtendedList<FOTableCell> cells = fotr.getCells();
			foreach (FOTableCell cell in cells) {
			    children.push_back(cell);
			}
		    } else if (block is FOTableAndCaption_Horizontal) {
			FOTableAndCaption_Horizontal fotac = (FOTableAndCaption_Horizontal)block;
			FOTableCaption caption = fotac.getCaption();
			FOTable table = fotac.getTable();
			if (caption != null) {
			    children.push_back(caption);
			}
			if (table != null) {
			    children.push_back(table);
			}
		    } else if (block is FOListItem) {
			FOListItem foli = (FOListItem)block;
			FOListItemLabel foli_label = foli.getLabel();
			FOListItemBody foli_body = foli.getBody();
			
			if (foli_label != null) {
			    children.push_back(foli_label);
			}
			if (foli_body != null) {
			    children.push_back(foli_body);
			}
		    } else {
			// should not happen
			throw new IbexException("access to horizontal children failed");
		    }
		    
		    foreach (BlockLevelNode child in children) {
			int BPD_of_child = child.allocation_block_progression_dimension;
			if (BPD_of_child <= local_context.getMps()) {
			    
			    bool at_top_of_page = context.getAtTopOfPage();
			    bool at_top_of_column = context.getAtTopOfColumn();
			    BreakType bt =
				PositionAndSplitHelper.containsChildrenWithPageOrColumnBreaks(rc, child, at_top_of_page, at_top_of_column);
			    // A child that fits with no break inside is accepted whole.
			    if (bt == BreakType.None) {
				Solution child_solution = adaptor.getClassSpecificSolutionForChild(child);
				child_solution.setCumulativeBPD(child.getCumulativeOffsetFromRegionV(stack) + BPD_of_child, false);
				child_solution.accept_entire_element = true;
				child_solution.addFullyAcceptedBlock(child);
				new_parent.addChild(child_solution);
			    } else {
				// child contains e.g. a page break before and we have
				// to have getPartialSolutions called on it
				// so it can initialise sol correctly
				child.getPartialSolutions(rc, stack, new_parent, local_context, current_column_number);
				// check to see if we found any
				if (new_parent.getSubSolutionCount() == 0) {
				    return;
				}
			    }
			} else {
			    // the child is too big for the available space, so it
			    // has to provide partial solutions itself
			    
			    child.getPartialSolutions(rc, stack, new_parent, local_context, current_column_number);
			    // check to see if we found any
		            if (new_parent.getSubSolutionCount() == 0) {
				    return;
			    }
			}
		    }
		    sol.addChild(new_parent);
		}
		
		/// <summary>
		/// Splits an object whose children are laid out side by side, such as
		/// an FOTableRow, by splitting each child according to its sub-solution.</summary>
		public BlockLevelNode splitForHorizontalLayout(RenderingContext rc,
					     AreaStack stack,
					     FORegion region,
					     Solution best,
					     SolutionHelperAdaptor adaptor,
						 ExtendedList<object> regionUnpositionedBlocks,
						 int current_column_number) {
		    // Children that have no sub-solution in best are left in the element unchanged.
		    ObjectWithAttributes element = adaptor.getBlock();
		    BlockLevelNode head = (BlockLevelNode)adaptor.createObjectOfSameClass(rc);
		    head.initialiseHead(element);
		    setLeadingTrailingFlagsOnHead(element, head);
		    // This is always false here when it reaches post-split processing.
		    bool header_and_footers_are_done = false;

		    if (best.getSubSolutionCount() > 0) {
			for (int i = 0; i < adaptor.getChildElementsSize(); i++) {
			    BlockLevelNode child = (BlockLevelNode)adaptor.getChildElementAt(i);
			    Solution sol = best.getSubsolutionFor(child);
			    if (sol != null) {
				// A fully accepted cell moves to the head whole. An empty cell of the same class,
				// initialised from it, takes its place, so the row keeps its cells.
				if (sol.accept_entire_element
				    && sol is TableCellSplittingSolution) {
				    // the whole cell goes to the head, and an
				    // empty copy of the cell takes its place
				    ObjectWithAttributes owa = (ObjectWithAttributes)child;
				    adaptor.addChildElementToHeadElement(head, owa);
				    SolutionHelperAdaptor_FOTableCell cell_adaptor = new SolutionHelperAdaptor_FOTableCell((FOTableCell)child);
				    FOTableCell fotc = (FOTableCell)cell_adaptor.createObjectOfSameClass(rc);
				    fotc.initialiseHead(child);
				    adaptor.replace(child, fotc);
				} else {
				    ObjectWithAttributes head_for_solution =
					    (child).split(rc, stack, region, sol, regionUnpositionedBlocks, current_column_number);
				    adaptor.addChildElementToHeadElement(head,  head_for_solution);
				}

			    }
			}
		    }
		    if (head != null) {
			adaptor.moveFootnotes(head);
			adaptor.postSplitProcessing(rc, stack, region, head, header_and_footers_are_done, current_column_number);
		    }
		    return head;
		}
		/// <summary>
		/// Walks the solution recursively and collects the objects being split
		/// which have sub-solutions or fully accepted blocks.
		/// </summary>
		/// <param name="sol"></param>
		/// <param name="list"></param>

		private ExtendedList<object> getListOfSplitObjectsFromSolution(Solution sol) {
			ExtendedList<object> list = new ExtendedList<object>();
			getListOfSplitObjectsFromSolution(sol, list);
			return list;
		}
		private void getListOfSplitObjectsFromSolution(Solution sol, ExtendedList<object> list) {

			if (sol.accept_nothing) {

			} else {
				if (sol.accept_entire_element) {
					return;
				}
				object obj = sol.getBlockBeingSplit();
				if (obj != null) {
					if (sol.getSubSolutionCount() > 0 || !ibex4.formattingobjects.ExtendedList<object>.empty(sol.fully_accepted_blocks_collection)) {
						list.push_back(obj);
					}
					ExtendedList<object> subs = sol.getSubSolutions();
					if (!ibex4.formattingobjects.ExtendedList<object>.empty(subs)) {
						foreach (Solution sol_sub in subs) {
							getListOfSplitObjectsFromSolution(sol_sub, list);
						}
					}
				}
			}
		}
	}
}
