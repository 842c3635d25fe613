/*
 * Chooses where to cut a single-column page whose main flow has footnotes, by scoring candidate
 * splits against how many footnote bodies can share the page. format first finds the best split
 * with no footnotes. It then calls tryWithNFootnotes for 1, 2, ... footnotes, each time shrinking
 * the main flow's room, regenerating solutions in the Formatter1ColNoFootnotes solution set and
 * penalising orphaned anchors. If only the footnote-free attempt survives and a footnote is taller
 * than the region, it tries splits that give the footnote area the space below an anchor or below
 * the top tenth. The best Attempt is cut, and footnote overflow returns to the pending list.
 */
using System;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.regions;
using ibex4.visitors;
using ibex4.layout;
using ibex4.collections;
using ibex4.constants;
using ibex4.utils;
namespace ibex4.formatters
{
internal class Formatter1ColFootnotes
{
	/// <summary>
	/// Height of the master region, passed to every scoring and attempt-evaluation call.
	/// </summary>
	private int m_master_region_height;
	private FormatHelper m_helper;
	private SolutionEvaluator _solution_evaluator = new SolutionEvaluator();
	/// <summary>
	/// Score points removed for each keep-together anchor whose footnote body is not on the same
	/// page; two such anchors cost a split 300.
	/// </summary>
	int ORPHAN_FACTOR = 150;
	public Formatter1ColFootnotes(int master_region_height)
	{
		m_master_region_height = master_region_height;
		m_helper = new FormatHelper();
	}
	/// <summary>
	/// Penalises a split for each footnote anchor inside the main reference area that has
	/// keep-together-within-line "always" but whose id is not in footnotesIdsOnPage. A null list
	/// means no footnote is on the page, so every such anchor counts. The penalty accumulates on
	/// the attempt, is copied to the solution and subtracted from its score_overall, so the
	/// solution itself is changed even when the attempt is discarded.
	/// </summary>
	private void detectOrphanedAnchors(ibex4.renderer.RenderingContext rc, MainReferenceArea mra, Attempt a, ExtendedList<int> footnotesIdsOnPage)
	{
		ExtendedList<int> collection = new ExtendedList<int>();
		ExtendedList<int> keep_together_collection = new ExtendedList<int>();		
		ibex4.interfaces.IVisitor v = new GetFootnoteIdsInsideMainReferenceAreaWithKeepInfo(rc
			, mra, collection, keep_together_collection);
		// The visitor fills collection with every anchor id in the main area and
		// keep_together_collection with the keep-together subset; only the subset is used here.
		a.pageSplitSolution.accept(v);
		foreach (int footnote_id_inside in keep_together_collection)
		{
			if (footnotesIdsOnPage == null || !footnotesIdsOnPage.Contains(footnote_id_inside))
			{
				// For example, three keep-together anchors with only one of them listed add 2 ×
				// 150 = 300.
				a.reduction_in_score_for_orphan_anchors += ORPHAN_FACTOR;
			}
		}
		a.pageSplitSolution.reduction_in_score_for_orphan_anchors = a.reduction_in_score_for_orphan_anchors;
		a.pageSplitSolution.score_overall -= a.reduction_in_score_for_orphan_anchors;
	}
	/// <summary>
	/// Builds and scores page splits that leave room for the first count_footnotes_attempted
	/// unpositioned footnotes, and appends the best one as an Attempt. Returns false only when the
	/// footnotes leave no positive space for the main flow, which stops the caller's loop; it
	/// returns true even when no best solution was found.
	/// </summary>
	private bool tryWithNFootnotes(ibex4.renderer.RenderingContext rc,
		AreaStack stack,
		FORegion region,
		bool at_top_of_page,
		bool at_top_of_column,
		int current_column_number,
		int count_footnotes_attempted,
		int available_b_p_d_no_footnotes,
		ExtendedList<int> footnote_ids_on_prior_pages,		
		FormattingResult formatting_result,
		ExtendedList<Attempt> best_solution_attempts_for_each_footnotes_count,
		ibex4.regions.FootnoteReferenceArea realRegionFootnoteReferenceArea,
		Formatter1ColNoFootnotes subformatter
		)
	{
		MainReferenceArea mra = (MainReferenceArea)region.getMainReferenceArea();
		int footnote_height = region.getHeightOfFootnotes(count_footnotes_attempted);
		// For example, 700 available with 250 of footnotes leaves 450 for the main flow; footnotes
		// of 700 or more return false.
		int adjusted_available_b_p_d = available_b_p_d_no_footnotes - (int)footnote_height;
		if (adjusted_available_b_p_d <= 0)
			return false;
		// The sub-formatter's list is reused and emptied, so the footnote-free candidates found
		// earlier in format are replaced; format holds its own reference to the split it chose.
		ExtendedList<Solution> solutionSetNoFootnotes = subformatter.getSolutionSet();
		solutionSetNoFootnotes.clear();
		m_helper.CreateSolutions(rc, stack, adjusted_available_b_p_d, solutionSetNoFootnotes, at_top_of_page, at_top_of_column, current_column_number, false);
		ExtendedList<FOFootnoteBody> blocks = new ExtendedList<FOFootnoteBody>(region.getUnpositionedFootnoteBlocks());
		// Only the first N bodies, in region order, are treated as placed on this page; their
		// footnote numbers are what the orphan check compares against.
		blocks.truncate(count_footnotes_attempted);
		ExtendedList<Int32> footnote_ids_to_render = new ExtendedList<Int32>();
		foreach (FOFootnoteBody body in blocks)
		{
			footnote_ids_to_render.push_back(body.containingFootnote.getFootnoteNumber());
		}	
		// Adds extra candidate splits at footnote anchor positions, tagged "new", so a cut can
		// fall right after an anchor.
		ExtendedList<Solution> anchored_footnote_blocks =
			FootnoteAssist.GenerateSolutionsAtAnchorPoints(rc, mra, solutionSetNoFootnotes, 
				m_helper, at_top_of_page,
				at_top_of_column,
				current_column_number, stack);
		foreach (Solution anchored_footnote_block in anchored_footnote_blocks)
		{
			anchored_footnote_block.comment = "new";
		}
		solutionSetNoFootnotes.add_range(anchored_footnote_blocks);
		// EVALUATE SCORES HERE
		m_helper.calculateScores(rc, this.m_master_region_height, region, solutionSetNoFootnotes, formatting_result);

		// Scores are computed first and the orphan penalty is subtracted afterwards, so
		// chooseBestSolutionInTree sees the penalised values; the temporary Attempt objects are
		// dropped.
		foreach (Solution sol in solutionSetNoFootnotes)
		{							
			Attempt attempt = new Attempt();
			attempt.pageSplitSolution = sol;
			detectOrphanedAnchors(rc, mra, attempt, footnote_ids_to_render);
		}
		Solution best_solution = m_helper.chooseBestSolutionInTree(rc, m_master_region_height, region, solutionSetNoFootnotes, formatting_result, false);
		if (best_solution != null)
		{
			Attempt fnattempt = new Attempt();
			fnattempt.pageSplitSolution = best_solution;
			fnattempt.footnotes_attempted = count_footnotes_attempted;
			// Seeded with ids of footnotes carried from earlier pages; the visitor appends ids of
			// anchors placed in the main area and skips those already present.
			ExtendedList<int> inside_mra = new ExtendedList<int>();
			inside_mra.add_range(footnote_ids_on_prior_pages);			
			// list of Footnote ids before this change:
			IVisitor visitor = new GetFootnoteIdsInsideMainReferenceArea(rc, mra, inside_mra);
			best_solution.accept(visitor);	
			best_solution.footnotes_attempted = count_footnotes_attempted;
			// Records in fnattempt how many footnotes fit and adjusts its score, measured against
			// the real footnote reference area.
			SolutionEvaluator.increaseFittedCountAndScoreOfSolutionWithFootnotes(
				fnattempt,
				region,
				inside_mra,
				count_footnotes_attempted,
				realRegionFootnoteReferenceArea,
				m_master_region_height
			);
			best_solution_attempts_for_each_footnotes_count.push_back(fnattempt);
		}
		return true;
	}
	/// <summary>
	/// Formats blocks into the region's main area and picks the page cut, weighing footnote bodies
	/// alongside. Expects the region's areas to be allocated already; pushes the main, span and
	/// normal-flow areas and pops them before returning. Content after the cut goes into overflow,
	/// and footnote bodies deferred to the next page are inserted at the front of
	/// pendingFootnotesGoHere.
	/// </summary>
	public FormattingResult format(ibex4.renderer.RenderingContext rc, FORegion region, AreaStack stack, ExtendedList<BlockLevelNode> blocks, int available_b_p_d_no_footnotes, ExtendedList<FOFootnoteBody> pendingFootnotesGoHere, ibex4.layout.Spacing spacing, ExtendedList<Object> overflow)
	{
		// A copy is taken before createNRA runs, and the copy is what the sub-formatter formats
		// with.
		ibex4.layout.Spacing original_spacing = (Spacing)spacing.Clone();
		MainReferenceArea mra = (MainReferenceArea)region.getMainReferenceArea(); // assumes allocations already done
		stack.push(mra);
		SpanReferenceArea sra = (SpanReferenceArea)m_helper.createSRA_All(rc, stack);
		stack.push(sra);
		NormalFlowReferenceArea nra = (NormalFlowReferenceArea)m_helper.createNRA(rc, stack, 0); // reallocates spacing
		stack.push(nra);		
		Formatter1ColNoFootnotes subformatter = new Formatter1ColNoFootnotes(this.m_master_region_height);
		bool at_top_of_page = true;
		bool at_top_of_column = true;
		bool at_top_of_sra = true;
		int current_sra_number = 0;
		int current_column_number = 0;
		// Generates and scores every candidate split without cutting, because the cut is made only
		// after the footnote attempts are compared; every flag passed here is true.
		FormattingResult formatting_result = subformatter.FormatScoreNocut(rc, region, stack, blocks,
			available_b_p_d_no_footnotes,						
			original_spacing,
			overflow, at_top_of_column, at_top_of_page, at_top_of_sra,
			current_sra_number, current_column_number);
		ExtendedList<Solution> solutionSetNoFootnotes = subformatter.getSolutionSet();
		// Best split with no room reserved for footnotes; it becomes attempt zero, with every
		// keep-together anchor counted as orphaned because the page list is null.
		Solution bestRegularSolution = _solution_evaluator.chooseBest(rc, m_master_region_height, region, solutionSetNoFootnotes, true);
		ExtendedList<Attempt> best_solution_attempts_for_each_footnotes_count = new ExtendedList<Attempt>();
		Attempt noFootnoteAttempt = new Attempt();
		noFootnoteAttempt.pageSplitSolution = bestRegularSolution;
		detectOrphanedAnchors(rc, mra, noFootnoteAttempt, null);
		best_solution_attempts_for_each_footnotes_count.push_back(noFootnoteAttempt);
		// PAGE IS GOING TO BE CUT HERE - 
		// BUT TO DETERMINE THE AVAILABLE ROOM FOR FOOTNOTES WE NEED TO SEE 
		// HOW MUCH ROOM IS LEFT		
		int cumulative = bestRegularSolution.getCumulativeBPD();
		// what if there are footnotes already laid out...
		this.m_helper.layoutFootnotesIfAny(rc, stack, pendingFootnotesGoHere, cumulative);
		// count the number of footnotes on the current page (calling getCountOfUnpositionedFootnotes)
		int unpositioned_footnote_count = region.getCountOfUnpositionedFootnotes(); 
		// get the footnote blocks and we will allocate them
		ExtendedList<FOFootnoteBody> footnote_blocks = region.getUnpositionedFootnoteBlocks();
		ExtendedList<Int32> footnote_ids_on_prior_pages = new ExtendedList<int>();				
		LayoutManager layout_manager_2 = new LayoutManager();
		FootnoteReferenceArea footnoteReferenceArea_1_realRFA = (FootnoteReferenceArea) region.getFootnoteReferenceArea();
		// The trial footnote layout runs on a copy of the stack, with the separator blocks placed
		// ahead of the bodies.
		AreaStack stackModified = new AreaStack(stack, 3);
		footnoteReferenceArea_1_realRFA.clear();
		// The two before-edge offsets of the real footnote area are saved here and restored after
		// the trial layout, so measuring the footnotes does not move the area.
		ValueCache2 tempfrARFootnote1 = new ValueCache2(footnoteReferenceArea_1_realRFA);
		tempfrARFootnote1.store("allocation_offset_before_edge");
		tempfrARFootnote1.store("content_offset_before_edge");        
		ExtendedList<BlockLevelNode> footnote1blocks = new ExtendedList<BlockLevelNode>(footnote_blocks);
		footnote1blocks.add_range_front(region.getUnpositionFootnoteSeparatorBlocks(rc));
		layout_manager_2.layout_footnote_region(rc, stackModified, footnote1blocks, null, null, true);
		tempfrARFootnote1.rollback();
		footnote1blocks.clear();
		// footnote_blocks_3 ends as a new list with the same bodies in the same order, and it is
		// stored back as the region's unpositioned footnotes.
		ExtendedList<FOFootnoteBody> footnote_blocks_2 = new ExtendedList<FOFootnoteBody>(footnote_blocks);
		ExtendedList<FOFootnoteBody> footnote_blocks_3 = new ExtendedList<FOFootnoteBody>();
		foreach (FOFootnoteBody el in footnote_blocks_2)
		{
			footnote_blocks_3.push_back(el);
		}
		footnote_blocks = new ExtendedList<FOFootnoteBody>(footnote_blocks_3);
		
		region.setUnpositionedFootnotes(footnote_blocks);
		if (footnote_blocks != null && !footnote_blocks.empty())
		{						
			// Footnotes pending from an earlier page whose anchor was already rendered; their ids
			// seed every later inside-main-area list, so they count as placed.
			ExtendedList<FOFootnoteBody> limited = footnote_blocks.subset(new SelectorPendingFromPreviousPageAndAnchorHasBeenRendered());
			foreach (FOFootnoteBody body in limited)
			{
				footnote_ids_on_prior_pages.push_back(body.containingFootnote.getFootnoteNumber());
			}
		}
		ibex4.regions.FootnoteReferenceArea realRegionFootnoteReferenceArea = (FootnoteReferenceArea)region.getFootnoteReferenceArea();		
		// Tries 1, 2, ... footnotes until one no longer leaves room; with 4 unpositioned footnotes
		// and the third failing, attempts can exist only for 0, 1 and 2.
		for (int count_footnotes_to_review = 1; count_footnotes_to_review <= unpositioned_footnote_count; count_footnotes_to_review++)
		{
			bool tryResult = this.tryWithNFootnotes(rc, stack, region, at_top_of_page, at_top_of_column, current_column_number,
				count_footnotes_to_review, 
				available_b_p_d_no_footnotes, footnote_ids_on_prior_pages,
				formatting_result, best_solution_attempts_for_each_footnotes_count,
				realRegionFootnoteReferenceArea, subformatter);
			if (!tryResult) break;
		}
		Attempt best_solution_attempt = null;
		// STEP 1: figure out whether there were any footnotes pushed to the next page
		AreaStack stackPageSplit = new AreaStack(stack, 3);
		stackPageSplit.push(region.getFootnoteReferenceArea());
		stackPageSplit.push(realRegionFootnoteReferenceArea.getSRA_first());
		stackPageSplit.push(realRegionFootnoteReferenceArea.getSRA_first().getNFRA_first());
		// Entered only when footnotes exist but no footnote attempt was added, so the single
		// attempt is still the footnote-free one.
		if (unpositioned_footnote_count > 0
			&& best_solution_attempts_for_each_footnotes_count.size() == 1
			&& best_solution_attempts_for_each_footnotes_count.getAt(0).pageSplitSolution == bestRegularSolution
			)
		{			
			int height_of_all_footnotes = region.getHeightOfFootnotes(1);
			// The fallback applies only when even getHeightOfFootnotes(1) exceeds the region's
			// height.
			if (height_of_all_footnotes > region.allocation_block_progression_dimension)
			{
				bool stage2 = false;
				// Anchors left without their bodies by the footnote-free split; each anchor
				// processed raises by one the number of footnotes the page must keep.
				ExtendedList<FootnoteAnchor> anchorsOrphaned = FootnoteAssist.getOrphanedAnchors(rc, mra, bestRegularSolution);
				int unique_orphaned_footnotes_count_to_keep = 0;
				// STEP 2: Keep footnotes sticking out at coterminous positions
				foreach (FootnoteAnchor anchor in anchorsOrphaned)
				{
					if (stage2) break;
					unique_orphaned_footnotes_count_to_keep++;
					int cumulativeFromMRAtop = anchor.getCumulativeOffsetFromNFRA_V(null);
					int incrementedBy5percent_down = 0;
					// The step is 5% of the region height; in a 1000-high region with an anchor at
					// 620, the main flow is tried at 620, 670, ... up to 1000, and 1050 ends the
					// search.
					int seg_size = (int)(0.05 * region.allocation_block_progression_dimension);
					for (; ; )
					{
						int adjusted_cumulative = cumulativeFromMRAtop + (incrementedBy5percent_down * seg_size);
						// Space below the cut that goes to the footnote area: 1000 − 620 = 380 in
						// that example.
						int additional_available_space_on_page = region.allocation_block_progression_dimension - adjusted_cumulative;
						if (adjusted_cumulative > region.allocation_block_progression_dimension)
							break;
						ExtendedList<Solution> solutionSetNoFootnotes3 = new ExtendedList<Solution>();
						ExtendedList<Solution> solutionSetForFootnotesTest = new ExtendedList<Solution>();
						m_helper.CreateSolutions(rc, stack, adjusted_cumulative, solutionSetNoFootnotes3, at_top_of_page, at_top_of_column, current_column_number, false);
						m_helper.calculateScores(rc, m_master_region_height, region, solutionSetNoFootnotes3, formatting_result);
						bool exitEarly = false;
						if (!solutionSetNoFootnotes3.empty())
						{
							Solution lastSolutionNoFootnotes = solutionSetNoFootnotes3.last();
							ExtendedList<Int32> ids = FootnoteAssist.getListOfFoonoteIdsWithAnchorsPlacedInSolution(lastSolutionNoFootnotes);
							// The first height whose last candidate split already places at least
							// as many anchors as footnotes being kept is used; otherwise the cut
							// moves down one step.
							if (ids.size() >= unique_orphaned_footnotes_count_to_keep)
							{
								exitEarly = true;
							}
						}
						if (!exitEarly)
						{
							incrementedBy5percent_down++;
							continue;
						}
						old_format_result formatting_results_2 = m_helper.CreateSolutions(rc, stackPageSplit, additional_available_space_on_page, 
							solutionSetForFootnotesTest, true, true, current_column_number, false);
						m_helper.calculateScores(rc, m_master_region_height, region, solutionSetForFootnotesTest, formatting_result);
						if (!solutionSetNoFootnotes3.empty() && !solutionSetForFootnotesTest.empty())
						{
							Attempt att = new Attempt();
							att.pageSplitSolution = solutionSetNoFootnotes3.last();
							att.footnoteSplitSolution = solutionSetForFootnotesTest.last();
							att.footnotes_attempted = unique_orphaned_footnotes_count_to_keep;
							att.footnotes_which_fitted = unique_orphaned_footnotes_count_to_keep;
							// The footnote split's score is added to the page split's, so
							// getBestAttempt compares the combined result.
							att.pageSplitSolution.score_overall += att.footnoteSplitSolution.score_overall;
							// measure the footnotes...
							ExtendedList<int> inside_col = new ExtendedList<int>();
							inside_col.add_range(footnote_ids_on_prior_pages);			
							IVisitor visitor2 = new GetFootnoteIdsInsideMainReferenceArea(rc, mra, inside_col);
							att.pageSplitSolution.accept(visitor2);
							SolutionEvaluator.increaseFittedCountAndScoreOfSolutionWithFootnotes(att, region, inside_col, 
								unique_orphaned_footnotes_count_to_keep, 
								footnoteReferenceArea_1_realRFA, m_master_region_height);
							best_solution_attempts_for_each_footnotes_count.push_back(att);
						}
						// If the footnote area overflowed, no further anchors are processed,
						// though this attempt stays in the list.
						if (formatting_results_2 == old_format_result.overflow)
						{
							stage2 = true;
						}
						break;
					}
				}
				// STEP 3: Keep footnote anchors
				if (anchorsOrphaned.empty())
				{
					// Counts footnote bodies whose anchor has already been rendered on an earlier
					// page.
					int pending = 0;				
					foreach (FOFootnoteBody body in footnote_blocks_2)
					{
						if (body.containingFootnote.getAnchorHasBeenRendered())
						{
							pending++;
						}
					}
					ibex4.logging.Logger.getLogger().debug("pending foots rendering on prior pages = " + pending.ToString());
					if (pending > 0)
					{
						// force down the leading 10 percent of the page
						// FOOTNOTE BODIES HEIGHT CANNOT BE IGNORED!
						height_of_all_footnotes = region.getHeightOfFootnotes(1);
						if (height_of_all_footnotes > region.allocation_block_progression_dimension)
						{
							// The main flow gets the top 10% and the footnote area the rest; a
							// region 1000 high gives 100 and 900.
							int prefix = (int)(((double)region.allocation_block_progression_dimension) * 0.10);
							int incrementedBy5percent_down = 0;
							int seg_size = (int)(0.05 * region.allocation_block_progression_dimension);
							for (; ; )
							{								
								int adjusted_cumulative = prefix + (incrementedBy5percent_down * seg_size);
								int additional_available_space_on_page = region.allocation_block_progression_dimension - adjusted_cumulative;
								if (adjusted_cumulative > region.allocation_block_progression_dimension)
									break;
								ExtendedList<Solution> solutionSetNoFootnotes3 = new ExtendedList<Solution>();
                                ExtendedList<Solution> solutionSetForFootnotesTest = new ExtendedList<Solution>();
                                m_helper.CreateSolutions(rc, stack, adjusted_cumulative, solutionSetNoFootnotes3, at_top_of_page, at_top_of_column, current_column_number, false);
								m_helper.calculateScores(rc, m_master_region_height, region, solutionSetNoFootnotes3, formatting_result);
								// This flag is always true, so the loop ends after its first pass
								// and only the 10% cut is tried.
								bool really = true;
								if (really)
								{
									m_helper.CreateSolutions(rc, stackPageSplit, additional_available_space_on_page, solutionSetForFootnotesTest, true, true, current_column_number, false);
									m_helper.calculateScores(rc, m_master_region_height, region, solutionSetForFootnotesTest, formatting_result);
									if (!solutionSetNoFootnotes3.empty() && !solutionSetForFootnotesTest.empty())
									{
										Attempt att = new Attempt();
										att.pageSplitSolution = solutionSetNoFootnotes3.last();
										att.footnoteSplitSolution = solutionSetForFootnotesTest.last();
										att.footnotes_attempted = pending;
										att.footnotes_which_fitted = pending;
										att.pageSplitSolution.score_overall += att.footnoteSplitSolution.score_overall;
										ExtendedList<int> inside_col = new ExtendedList<int>();
										inside_col.add_range(footnote_ids_on_prior_pages);			
										IVisitor visitor2 = new GetFootnoteIdsInsideMainReferenceArea(rc, mra, inside_col);
										att.pageSplitSolution.accept(visitor2);
										SolutionEvaluator.increaseFittedCountAndScoreOfSolutionWithFootnotes(att, region, inside_col, 
											pending, 
											footnoteReferenceArea_1_realRFA, m_master_region_height);
										best_solution_attempts_for_each_footnotes_count.push_back(att);
									}
									break;
								}
								incrementedBy5percent_down++;
							}
						}
					}
				}
			}
		}
		// CHOOSE THE BEST ATTEMPT
		if (best_solution_attempt == null)
		{
			// best_solution_attempt is still null at this point, so getBestAttempt always chooses
			// among every collected attempt.
			best_solution_attempt = m_helper.getBestAttempt(best_solution_attempts_for_each_footnotes_count);
		}
		if (best_solution_attempt != null && best_solution_attempt.pageSplitSolution != null)
		{
			m_helper.trim(best_solution_attempt.pageSplitSolution);
			formatting_result.terminating_break_type = best_solution_attempt.pageSplitSolution.terminating_break_type;
		}
		// Cuts the main flow at the chosen split and moves what follows it into overflow.
		m_helper.splitAtBestSolution(rc, stack, overflow, best_solution_attempt.pageSplitSolution, blocks, current_column_number);
		ExtendedList<object> footnote_overflow = new ExtendedList<object>();
		// Only the fallback attempts set footnoteSplitSolution; for those, the footnote area's
		// positioned blocks are cut too, and the remainder is collected in footnote_overflow.
		if (best_solution_attempt.footnoteSplitSolution != null)
		{
			ExtendedList<BlockLevelNode> positioned_footnote_blocks = footnoteReferenceArea_1_realRFA.getPositionedBlocksFromAll_SRA_NRA();
			m_helper.trim(best_solution_attempt.footnoteSplitSolution);
			m_helper.splitAtBestSolution(rc, stackPageSplit, footnote_overflow, best_solution_attempt.footnoteSplitSolution, positioned_footnote_blocks, current_column_number);
		}
		// determine which footnotes were rendered (allocated)
		ExtendedList<int> footnote_ids_to_render2 = FootnoteAssist.getListOfFoonoteIdsWithAnchorsPlacedInRegion(region);
		// Passes the fitted count, the ids of anchors placed in the region and the pending list,
		// so the footnote area keeps only the footnotes in the chosen solution.
		ExtendedList<FOFootnoteBody> remaining_footnotes = realRegionFootnoteReferenceArea.retainOnlyFootnotesInSolution(rc, region, best_solution_attempt.footnotes_which_fitted, footnote_ids_to_render2, pendingFootnotesGoHere);
		if (footnote_overflow != null && !footnote_overflow.empty())
		{
			ibex4.logging.Logger.getLogger().debug("moving " + footnote_overflow.size().ToString() + " objects from fnra overflow to pending");
			// Walking the overflow in reverse while inserting at index 0 keeps its order: overflow
			// [A, B] becomes pending [A, B, ...].
			foreach (Object o in footnote_overflow.reversed())
			{
				if (o is FOFootnoteBody)
				{
					FOFootnoteBody b = (FOFootnoteBody)o;
					pendingFootnotesGoHere.Insert(0, b);
                    // A body whose anchor landed on this page is marked anchor-rendered, so on the
                    // next page it is selected as pending from a previous page.
                    if (footnote_ids_to_render2.contains(b.containingFootnote.getFootnoteNumber()))
                    {
                        b.containingFootnote.setAnchorHasBeenRendered(true);
                    }
				}
			}
		}
		// Pops the normal-flow, span and main areas pushed at the start, in reverse order.
		stack.pop();
		stack.pop();
		stack.pop();
		return formatting_result;
	}
}
}
