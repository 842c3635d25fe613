/*
 * Places inline-level nodes one at a time onto the lines of the nearest non-wrapper block, opening
 * new lines as the current one fills. placeNormally passes each node to placeOneWordImpl. That
 * method keeps the block's active FOLine on top of the AreaStack, marks border edges, resolves
 * spacing and measures the node. It then either appends the node or handles overflow by
 * compression, reclaiming float space, the no-wrap modes, closing the line or splitting the word.
 * makeNewLine re-breaks the previous open line using keep costs from getCostMatrix and re-places
 * the words it carries. A PlacerBehaviour decides whitespace suppression, line termination and
 * shrinking.
 */
using System;
using ibex4.renderer;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.constants;
using ibex4.formattingobjects.inline;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.utils;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.utils.spaceresolvers;
namespace ibex4.layout
{
    /// <summary>
    /// Subclasses change placement through getWordCanBeSplit, splitWord, shrink and
    /// applyTextTransform; with the defaults here no word is split, shrunk or transformed, so an
    /// overflowing word on an empty line is placed as it is.
    /// </summary>
    internal abstract class AbstractInlinePlacer : Placer
    {
		/// <summary>
		/// Last left float found to push in a new line's start edge in makeNewLine;
		/// placeOneWordImpl reads it to give that space back while placing a float anchor whose
		/// anchor is not yet placed.
		/// </summary>
		private FOFloatBase _left_side_float;
		/// <summary>
		/// Counterpart of _left_side_float for the right side: set when a right float narrows a new
		/// line's end edge, and read only when the left float gave no space back.
		/// </summary>
		private FOFloatBase _right_side_float;
		/// <summary>
		/// Decides per node kind whether whitespace is dropped, whether the node ends the line,
		/// whether a leader may shrink and whether a float anchor is being placed; placeOneWordImpl
		/// requires it to be set, only applySpaceStartAndEnd tolerates null.
		/// </summary>
		protected PlacerBehaviour behaviour;
		public AbstractInlinePlacer(PlacerBehaviour thebehaviour)
		{
			behaviour = thebehaviour;
		}
        /// <summary>
        /// Read in the last overflow step of placeOneWordImpl: false means a word too wide for an
        /// empty line is placed whole, true makes placeOneWordImpl call splitWord and return its
        /// result.
        /// </summary>
        public virtual bool getWordCanBeSplit()
        {
            return false;
        }
        /// <summary>
        /// Called only for PCDATA when getWordCanBeSplit is true, with room set to the line width
        /// available; returning null, or a node with no letters, makes placeOneWordImpl place the
        /// original word whole instead.
        /// </summary>
        protected virtual InlineLevelNode splitWord(RenderingContext rc, AreaStack stack, FOLine currentLine, InlineLevelNode abs, int room)
        {
            return null;
        }
        /// <summary>
        /// Reads the node's font-size in points, asks the rendering context for a font handle
        /// starting from -1, and stores both on the node; placeOneWordImpl calls it after text
        /// transform and before measuring, since the width depends on the font.
        /// </summary>
        public static void updateFontSize(RenderingContext rc, InlineLevelNode node)
		{
			Property p = node.get(Ids.FONT_SIZE);
			float size = p.getPts(node);
			int handle = -1;
			handle = rc.getFontHandle(node, handle);
			node.setFontHandle(handle).setFontSize(size);
		}
        /// <summary>
        /// Hook run after dynamic content is updated and before font and width are set, so a
        /// transformed word is measured in its transformed form; the default leaves the word
        /// unchanged.
        /// </summary>
        protected virtual void applyTextTransform(AreaStack stack, InlineLevelNode word)
        {
        }

        /// <summary>
        /// Sets dest's start spacing from source: the optimum of space-start, marked retained only
        /// when non-zero with conditionality "retain", or else margin-left, which is always
        /// retained. With neither property dest is left untouched, so a value from an earlier call
        /// stays.
        /// </summary>
        private void applySpaceStart(InlineLevelNode dest, ObjectWithAttributes source)
        {
            if (source.GetHasProperty(Ids.SPACE_START))
            {
                // A zero optimum skips the conditionality check, so zero space never sets the
                // retain flag.
                dest.inline_raw_space_start = source.get(Ids.SPACE_START).get(Ids.OPTIMUM).getMps(source);
                if (dest.inline_raw_space_start != 0)
                {
                    SpaceStartProperty t = (SpaceStartProperty)source.get(Ids.SPACE_START);
                    Property p = t.get(Ids.CONDITIONALITY);
                    if ("retain".Equals(p.getSpecifiedWithUnits()))
                    {
                        dest.inline_retain_space_start = true;
                    }
                }
            }
            else if (source.GetHasProperty(Ids.MARGIN_LEFT))
            {
                dest.inline_raw_space_start = source.get(Ids.MARGIN_LEFT).getMps(source);
                dest.inline_retain_space_start = true;
            }
        }
        /// <summary>
        /// Same rules as applySpaceStart but reads space-end or margin-right from the previous
        /// node, and writes into dest's start fields, so the gap after prev is held on the word
        /// that follows it; it overwrites whatever applySpaceStart set.
        /// </summary>
        private void applySpaceEndFromPrevWord(InlineLevelNode dest, ObjectWithAttributes prev)
        {
            if (prev.GetHasProperty(Ids.SPACE_END))
            {
                dest.inline_raw_space_start = prev.get(Ids.SPACE_END).get(Ids.OPTIMUM).getMps(prev);
                if (dest.inline_raw_space_start != 0)
                {
                    SpaceEndProperty t = (SpaceEndProperty)prev.get(Ids.SPACE_END);
                    Property p = t.get(Ids.CONDITIONALITY);
                    if ("retain".Equals(p.getSpecifiedWithUnits()))
                    {
                        dest.inline_retain_space_start = true;
                    }
                }
            }
            else if (prev.GetHasProperty(Ids.MARGIN_RIGHT))
            {
                dest.inline_raw_space_start = prev.get(Ids.MARGIN_RIGHT).getMps(prev);
                dest.inline_retain_space_start = true;
            }
        }

        /// <summary>
        /// Gathers the spacing in front of word from up to four sources in order: its own
        /// space-start, inlines it opens on activated leading edges, prev's own space-end, and
        /// inlines prev closes on activated trailing edges. Each helper overwrites the start
        /// fields, so the last source having a property wins. Example: with no spacing of their
        /// own, a word opening an inline with space-start 2pt after a word closing one with
        /// space-end 5pt ends with 5pt.
        /// </summary>
        protected virtual void applySpaceStartAndEnd(InlineLevelNode word, InlineLevelNode prev)
        {
            if (behaviour != null && word != null && behaviour.getElementCanHaveSpaceStartAndEnd())
            {
                applySpaceStart(word, word);
            }

            foreach (Edge edge in word.leading_edges)
            {
                if (edge.activated)
                {
                    applySpaceStart(word, edge.inline);
                }
            }

            if (prev != null)
            {
                if (behaviour != null && word != null && behaviour.getElementCanHaveSpaceStartAndEnd())
                {
                    applySpaceEndFromPrevWord(word, prev);
                }
                foreach (Edge edge in prev.trailing_edges)
                {
                    if (edge.activated)
                    {
                        bool skip = false;
                        // An inline that also has an activated trailing edge on word has not ended
                        // at prev, so its end spacing belongs after word and is skipped here.
                        foreach (Edge f in word.trailing_edges)
                        {
                            if (f.activated && f.inline == edge.inline)
                            {
                                skip = true;
                                break;
                            }
                        }
                        if (!skip)
                        {
                            applySpaceEndFromPrevWord(word, edge.inline);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Called only when behaviour allows shrinking and the line overflows, with the node cast
        /// to FOLeader, so behaviours that allow shrinking must be used only for leaders; the
        /// default returns proposedWidth, leaving the overflow to the later steps.
        /// </summary>
        protected virtual int shrink(AreaStack stack, int widthSoFar, int proposedWidth, int lineWidth, FOLine currentLine, InlineLevelNode leader)
        {
            //proposed width = current column position + width of new element
            return proposedWidth;
        }
        /// <summary>
        /// Places one inline node into the nearest non-wrapper block on the stack and returns the
        /// remaining part of a split word, or null when the node was placed, dropped or only
        /// recorded.
        /// </summary>
        public override InlineLevelNode placeNormally(RenderingContext rc, AreaStack stack, Spacing spacing, BlockOrInlineLevelNode prevAreaForSpacing, BlockOrInlineLevelNode node, int current_column_number_zerobased)
        {
            FOBlock containing_block = stack.getBlockNotWrapper();
            InlineLevelNode word = (InlineLevelNode)node;
            InlineLevelNode word2 = placeOneWord(rc, stack, containing_block, word, current_column_number_zerobased);
            return word2;
        }
        /// <summary>
        /// Maps wrap-option and overflow on the block to an eWrap mode. Only wrap-option "no-wrap"
        /// changes the result: visible and scroll let the word stick out, hidden and auto truncate
        /// or drop it, error-if-overflow logs and drops it, and any other overflow value keeps
        /// normal wrapping.
        /// </summary>
        protected eWrap getNoWrap(AreaStack stack, FOBlock block)
        {
            eWrap noWrap = eWrap.wrap;
            if ("no-wrap".Equals(block.get(Ids.WRAP_OPTION).getString(block)))
            {
                string overflow = block.get(Ids.OVERFLOW).getString(block);
                if ("visible".Equals(overflow))
                {
                    noWrap = eWrap.no_wrap_visible;
                }
                else if ("scroll".Equals(overflow))
                {
                    noWrap = eWrap.no_wrap_visible;
                }
                else if ("hidden".Equals(overflow))
                {
                    noWrap = eWrap.no_wrap_discard;
                }
                else if ("auto".Equals(overflow))
                {
                    noWrap = eWrap.no_wrap_discard;
                }
                else if ("error-if-overflow".Equals(overflow))
                {
                    noWrap = eWrap.no_wrap_error;
                }
            }
            return noWrap;
        }
		protected void calculateWidth(RenderingContext rc, InlineLevelNode word)
		{
			word.calculateWidth(rc, null);
		}
        /// <summary>
        /// Only nodes reporting dynamic content are updated; placeOneWordImpl calls this before
        /// measuring so the updated content is what gets measured.
        /// </summary>
        protected void updateDynamicContent(RenderingContext rc, InlineLevelNode word)
		{
			if (word.getHasDynamicContent())
			{
				word.updateDynamicContent(rc);
			}
		}
		/// <summary>
		/// Returns one cost per node on the line: the cost of breaking after node i, between it and
		/// the next node, or between the last node and new_word. A cost is the larger of the node's
		/// keep-with-next and the following node's keep-with-prev strength within the line. It
		/// rises to at least 4999 when two non-whitespace nodes with consecutive sequence numbers
		/// both keep together across natural language breaks.
		/// </summary>
		private int[] getCostMatrix(FOLine line, InlineLevelNode new_word)
		{
			// A null or empty line yields an empty array, which callers treat as no cost, so
			// nothing is carried.
			if (line == null || line.size() == 0)
			{
				return new int[0];
			}
			int line_count = line.size();
			int[] costs = new int[line_count];
			int max_cost = 0;
			for (int i = 0; i < line_count; i++)
			{
				InlineLevelNode o = (InlineLevelNode)line.getAt(i);
				InlineLevelNode p = null;
				if (i + 1 < line.size())
				{
					p = (InlineLevelNode)line.getAt(i + 1);
				}
				else
				{
					p = new_word;
				}
				int cost = costs[i];
				if (o != null)
				{
					cost = System.Math.Max(cost, o.getKeepWithNextStrengthWithinLine());
				}
				if (p != null)
				{
					cost = System.Math.Max(cost, p.getKeepWithPrevStrengthWithinLine());
				}
				int previous_index = i;
				int last_index = i;
				if (o != null && p != null)
				{
					if (!o.getIsWhitespace())
					{
						InlineLevelNode q = null;
						// Every path through this loop ends in break, so only the node straight
						// after o is examined and the range written below is the single slot i.
						for (int j = i; j < line.size(); j++)
						{
							if (j + 1 < line.size())
							{
								q = (InlineLevelNode)line.getAt(j + 1);
							}
							else
							{
								q = new_word;
							}
							if (!o.getNaturalLanguageBreaksKeepWithNext())
							{
								break;
							}
							if (!q.getNaturalLanguageBreaksKeepWithPrev())
							{
								break;
							}
							if (!q.getIsWhitespace())
							{
								// Consecutive sequence numbers, counted ignoring inline markers,
								// make breaking between o and q cost at least 4999.
								if (q.sequence_number_ignoring_inline_markers == o.sequence_number_ignoring_inline_markers + 1)
								{
									cost = System.Math.Max(cost, 4999);
									last_index = j;
								}
							}
							break;
						}
					}
				}
				for (int k = previous_index; k <= last_index; k++)
				{
					if (k < costs.Length)
					{
						costs[k] = cost;
					}
				}
				max_cost = System.Math.Max(max_cost, cost);
			}
			return costs;
		}
		/// <summary>
		/// Finds where the previous open line should end given the new word, moves the nodes after
		/// that point into the returned list and truncates the line there. It picks the lowest
		/// cost, taking the last index among ties. Example: costs [0, 0, 4999] for A, space, B give
		/// lowest 0 at index 1, so B is carried and the line keeps A and the space. Returns null
		/// when every cost is 0, and an empty list when the cheapest break is after the last node.
		/// </summary>
		private ExtendedList<object> getPendingWordsFromEndOfPreviousLine(FOLine last_line, InlineLevelNode newWord)
		{
			ExtendedList<object> list2 = null;
			int line2_size = last_line.size();
			if (line2_size > 0)
			{
				// prepare keeps - get max cost of breaking after each word in the line
				int[] costs = getCostMatrix(last_line, newWord);
				// find how many words we need to bring onto this line along with the new word
				int max_cost = 0;
				for (int i = 0; i < costs.Length; i++)
				{
					max_cost = System.Math.Max(max_cost, costs[i]);
				}
				if (max_cost == 0)
				{
					// just don't break
					return list2;
				}
				int lowest_cost = max_cost;
				int lowest_idx = 0;
				// Using > rather than >= lets a later equal cost replace an earlier one, so ties
				// go to the break nearest the line's end and as few nodes as possible move.
				for (int cnt = 0; cnt < costs.Length; cnt++)
				{
					if (costs[cnt] > lowest_cost)
					{
						continue;
					}
					lowest_cost = costs[cnt];
					lowest_idx = cnt;
				}
				// move the stuff onto another line
				list2 = new ExtendedList<object>();
				for (int cnt = lowest_idx + 1; cnt < line2_size; cnt++)
				{
					list2.push_back(last_line.getAt(cnt));
				}
				// The carried nodes are copied first and then cut from this line, so makeNewLine
				// can place them again on the new line without duplicates.
				last_line.truncate(lowest_idx + 1);
			}
			return list2;
		}
        /// <summary>
        /// Opens a new FOLine for block. When the block's last element is an open line not ended by
        /// a block-level node, kept words are first pulled from its end and that line is spaced
        /// out. The new line gets last-line-end-indent, the text-indent if it is the block's first
        /// line, and start or end encroachment for floats beside it; carried words are then placed
        /// on it. The caller adds the line to the block and pushes it on the stack.
        /// </summary>
        protected FOLine makeNewLine(RenderingContext rc, FOBlock block, AreaStack stack, InlineLevelNode newWord, int current_column_number_zerobased)
		{
			ExtendedList<object> list = null;
			if (block.getFormattedLinesAndBlocksCount() > 0)
			{
				IFormattedLineOrBlock elem = block.getLastFormattedElement();
				if (elem is FOLine)
				{
					FOLine line2_ = (FOLine)elem;
					if (!line2_.getTerminatedByBlockLevelNode())
					{
						list = getPendingWordsFromEndOfPreviousLine(line2_, newWord);
						// The old line's height is taken off the block's running total and added
						// back after spacing out, so the total reflects its height after spacing.
						block.cumulative_block_progression_dimension -= line2_.allocation_block_progression_dimension;
						bool forcesOverflow = line2_.getTerminatedByLineFeed();
						line2_.spaceoutAndCheckOverflow(rc, forcesOverflow);
						block.cumulative_block_progression_dimension += line2_.allocation_block_progression_dimension;
					}
				}
			}
			// create a New Line
			FOLine line = new FOLine(rc);
			line.setParent(block);
			line.z_index = block.z_index;
			int bea = block.get(Ids.LAST_LINE_END_INDENT).getMps(block);
			line.setBlockLastLineEndIndent(bea);    // last line end indent
													// first line
			if (block.getFormattedLinesAndBlocksCount() == 0)
			{
				int text_indent = block.get(Ids.TEXT_INDENT).getMps(block);
				// A block that has been split and is not its leading part continues earlier text,
				// so its first line here gets no text-indent.
				if (block.getHasBeenSplit() && !block.getIsLeadingPart())
				{
					text_indent = 0;
				}
				line.setTextIndent(text_indent);  // first start indent
			}
			line.content_offset_left_edge = line.getTextIndent();
			line.RecalcContentIPD();
			// these are the defaults, they may change below if there are any floats on the line
			line.allocation_offset_top_edge = block.cumulative_block_progression_dimension;
			line.content_offset_top_edge = 0;
			line.start_encroachment = 0;
			line.end_encroachment = 0;
			line.allocation_offset_left_edge = 0;
			// take account of floats in the region
			if (rc.getFloatsUsed())
			{
				// The new line is pushed in place of any line on top of the stack so the reference
				// area and horizontal offsets below are worked out for it; it is popped again once
				// floats are handled.
				if ((stack.peek()) is FOLine)
				{
					stack.pop();
				}
				stack.push(line);
				ObjectWithAttributes refarea = stack.getReferenceArea();
				ExtendedList<object> list2 = refarea.getFloatsDescendantFromThisRefArea();
				if (!ExtendedList<object>.empty(list2))
				{
					foreach (FOFloatBase f in list2)
					{
						// Only floats overlapping the line vertically narrow it; a left float
						// pushes in the start edge, otherwise a right float raises the end
						// encroachment to its full allocation width.
						if (line.getOverlapsVertically(stack, f))
						{
							bool right = f.getIsEffectivelyRight(rc);
							bool left = f.getIsEffectivelyLeft(rc);
							if (left)
							{
								// Distance from the line's left edge to the float's right edge: a
								// float at offset 0 with width 100 and a line at offset 20 give
								// 80. Only the largest such value is kept, and _left_side_float
								// records the float giving it.
								int ico = f.getCumulativeOffsetFromReferenceAreaH(stack) + f.allocation_ipd - line.getCumulativeOffsetFromReferenceAreaH(stack);
								if (ico > line.start_encroachment)
								{
									line.start_encroachment = ico;
									_left_side_float = f;
								}
								// recalc position
								line.RecalcContentIPD();
							}
							else {
								if (right)
								{
									line.end_encroachment = System.Math.Max(line.end_encroachment, f.allocation_ipd);
									_right_side_float = f;
									// recalc position
									line.RecalcContentIPD();
								}
							}
						}
					}
				}
				stack.pop();
			}
			// set the line width to the maximum available
			line.allocation_ipd = block.content_ipd;
			line.RecalcContentIPD();
			// Carried words exist only when the block had earlier lines. They are placed through
			// fresh placers from InlinePlacerFactory with the new line active and on the stack, so
			// each goes through the whole placement path, overflow included, with its predecessor
			// as prevAreaForSpacing.
			if (block.getFormattedLinesAndBlocksCount() > 0)
			{
				block.setActiveLine(line);
				if (!ExtendedList<object>.empty(list))
				{
					stack.push(line);
					InlineLevelNode prev = null;
					foreach (InlineLevelNode n in list)
					{
						Placer placer = InlinePlacerFactory.make(n);
						if (placer != null)
						{
							Spacing spacing = new Spacing(false);
							placer.placeNormally(rc, stack, spacing, prev, n, current_column_number_zerobased);
						}
						prev = n;
					}
					if ((stack.peek()) is FOLine)
					{
						stack.pop();
					}
				}
			}
			return line;
		}
		// determines if words are pending, without creating a new line
		private bool getWordsArePendingOnPreviousLine(RenderingContext rc, FOBlock block, AreaStack stack, InlineLevelNode newWord)
		{
			// Reports, without changing anything, whether makeNewLine would carry words off the
			// block's last line, using the same cost rules; placeOneWordImpl uses it so a
			// whitespace node that would not open a line still opens one when words are about to
			// move onto it.
			if (block == null || block.getFormattedLinesAndBlocksCount() < 1)
			{
				return false;
			}
			IFormattedLineOrBlock elem = block.getLastFormattedElement();
			if (!(elem is FOLine))
			{
				return false;
			}
			FOLine line2_ = (FOLine)elem;
			if (line2_.getTerminatedByBlockLevelNode())
			{
				return false;
			}
			// Unlike makeNewLine, a line ended by a line feed never reports pending words.
			if (line2_.getTerminatedByLineFeed())
			{
				return false;
			}
			int line2_size = line2_.size();
			if (line2_size > 0)
			{
				// prepare keeps - get max cost of breaking after each word in the line
				int[] costs = getCostMatrix(line2_, newWord);
				// find how many words we need to bring onto this line along with the new word
				int max_cost = 0;
				for (int i = 0; i < costs.Length; i++)
				{
					max_cost = System.Math.Max(max_cost, costs[i]);
					if (max_cost >= 9999)
					{
						break;
					}
				}
				if (max_cost == 0)
				{
					return false;
				}
				int lowest_cost = max_cost;
				int lowest_idx = 0;
				for (int cnt = 0; cnt < costs.Length; cnt++)
				{
					if (costs[cnt] > lowest_cost)
					{
						continue;
					}
					lowest_cost = costs[cnt];
					lowest_idx = cnt;
				}
				// Words are pending only if the cheapest break lies before the last node, the case
				// in which getPendingWordsFromEndOfPreviousLine returns a non-empty list.
				if (lowest_idx + 1 < line2_size)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Decides for each inline that word opens whether its start edge is drawn. An inline
		/// already started on the current line stays inactive; one not started on any line of the
		/// block's last set is activated. One started on an earlier line is a continuation:
		/// activated as it is if the inline retains its start border on split, activated with its
		/// left border set to none if the start marker has a background or borders, and otherwise
		/// left inactive.
		/// </summary>
		private void activateLeadingEdges(RenderingContext rc, AreaStack stack, FOBlock containerBlock, FOLine current_line, InlineLevelNode word)
		{
			ExtendedList<object> ed = word.getLeadingEdges();
			if (ExtendedList<object>.empty(ed))
			{
				return;
			}
			ExtendedList<object> lines = containerBlock.getLastSetOfLines();
			foreach (Edge edge in ed)
			{
				// Every edge starts inactive, so an inline already open on this line stays
				// inactive after the continue below and adds no second start edge.
				edge.activated = false;
				bool found_in_current_line = false;
				bool found_on_previous_line = false;
				if (current_line != null)
				{
					if (current_line.getContainsActivatedLeadingInline(edge.inline) == true)
					{
						found_in_current_line = true;
						continue;
					}
				}
				// only do this bit if we didn't find anything on the current line
				if (found_in_current_line != true)
				{
					foreach (FOLine lineo in lines)
					{
						if (lineo == current_line)
						{
							continue;
						}
						if (lineo.getContainsActivatedLeadingInline(edge.inline) == true)
						{
							found_on_previous_line = true;
							break;
						}
					}
				}
				bool suppress_start_border = false;
				bool activate = false;
				if (current_line == null || current_line.empty())
				{
					if (found_on_previous_line)
					{
						suppress_start_border = true;
					}
					else {
						activate = true;
					}
				}
				else {
					if (found_in_current_line == true)
					{
					}
					else {
						if (found_on_previous_line == true)
						{
							suppress_start_border = true;
						}
						else {
							activate = true;
						}
					}
				}
				if (activate)
				{
					edge.activated = true;
				}
				else {
					if (suppress_start_border)
					{
						if (edge.inline.getRetainStartBorderOnSplit())
						{
							edge.activated = true;
						}
						else {
							// A start marker with a background or any border stays activated, but
							// its left border is made zero-width with style none, so only the
							// border is removed where the inline continues.
							if (edge.start_marker.GetHasProperty(Ids.BACKGROUND) || edge.start_marker.GetHasProperty(Ids.BACKGROUND_COLOR) || edge.start_marker.GetHasProperty(Ids.BACKGROUND_IMAGE))
							{
								// suppress start border
								edge.start_marker.setBorder_SideWidth(constants.border_side.left, 0);
								edge.start_marker.setBorder(constants.border_side.left, constants.border_style.none, 0, containerBlock.getRTL());
								edge.activated = true;
							}
							else {
								if (edge.start_marker.getHasAnyBorders())
								{
									// suppress start border
									edge.start_marker.setBorder_SideWidth(constants.border_side.left, 0);
									edge.start_marker.setBorder(constants.border_side.left, constants.border_style.none, 0, containerBlock.getRTL());
									edge.activated = true;
								}
							}
						}
					}
				}
				// Only activated markers are re-measured, so a zeroed border shows in their width.
				if (edge.activated)
				{
					edge.start_marker.recalculateWidth();
				}
			}
		}
		/// <summary>
		/// Activates every trailing edge of word; as a result applySpaceStartAndEnd treats each
		/// inline that closes after word as still open at word.
		/// </summary>
		private void activateTrailingEdges(RenderingContext rc, AreaStack stack, FOBlock containerBlock, FOLine current_line, InlineLevelNode word)
		{
			ExtendedList<object> ed = word.getTrailingEdges();
			if (ExtendedList<object>.empty(ed))
			{
				return;
			}
			ExtendedList<object> lines = containerBlock.getLastSetOfLines();
			foreach (Edge edge in ed)
			{
				edge.activated = true;
			}
		}
        /// <summary>
        /// Width the line offers for words, compared in placeOneWordImpl against the summed width
        /// including the new node.
        /// </summary>
        protected int getLineWidthAvailable(FOLine current_line)
        {
            return current_line.getWidthForWords();
        }
        /// <summary>
        /// Wraps placeOneWordImpl, which leaves the current line on top of the stack in most paths,
        /// and pops it so the caller gets its stack back; returns the remaining part of a split
        /// word or null.
        /// </summary>
        protected InlineLevelNode placeOneWord(RenderingContext rc, AreaStack stack, FOBlock containerBlock, InlineLevelNode word, int current_column_number_zerobased)
        {
            InlineLevelNode r2 = placeOneWordImpl(rc, stack, containerBlock, word, current_column_number_zerobased);
            // ensure the stack is unwound correctly
            if ((stack.peek()) is FOLine)
            {
                stack.pop();
            }
            return r2;
        }
        /// <summary>
        /// All-or-nothing: when the word is not whitespace and the line can give up at least the
        /// overflow, the line is reduced by exactly the overflow and the returned width drops by
        /// it; otherwise nothing changes. Example: proposed 1050, available 1000, reducible 80
        /// gives a reduction of 50 and a result of 1000.
        /// </summary>
        int trySpaceCompression(RenderingContext rc, FOLine current_line, InlineLevelNode word, int proposed_width, int line_width_available)
        {
            if (rc.Settings.PermitSpaceCompression)
            {
                if (!word.getIsWhitespace())
                {
                    int reducebyamount = current_line.getSpaceWeCouldReduceLineBy(rc, word);
                    int reducebywanted = proposed_width - line_width_available;
                    if (reducebywanted <= reducebyamount)
                    {
                        current_line.reduce(reducebywanted);
                        proposed_width -= reducebywanted;
                    }
                }
            }
            return proposed_width;
        }
        /// <summary>
        /// Same all-or-nothing reduction, but only when wrapping is on and the word asks to be
        /// forced onto the line. It runs after trySpaceCompression; if that already removed the
        /// overflow, the wanted reduction is 0.
        /// </summary>
        int tryPeriodCompression(RenderingContext rc, FOLine current_line, InlineLevelNode word, int proposed_width, int line_width_available, eWrap noWrap)
        {
            if (rc.Settings.PermitSpaceCompressionOfPeriods)
            {
                if (noWrap == eWrap.wrap)
                {
                    if (word.getTryAndForceOntoLine())
                    {
                        int reducebyamount = current_line.getSpaceWeCouldReduceLineBy(rc, word);
                        int reducebywanted = proposed_width - line_width_available;
                        if (reducebywanted <= reducebyamount)
                        {
                            current_line.reduce(reducebywanted);
                            proposed_width -= reducebywanted;
                        }
                    }
                }
            }
            return proposed_width;
        }

        // places the given word on the current line of the given block - creating a new line
        // if necessary
        // returns a new word if the old one overflowed and had to be split
        private InlineLevelNode placeOneWordImpl(RenderingContext rc, AreaStack stack, FOBlock containing_block, InlineLevelNode word, int current_column_number_zerobased)
        {
            // Loops until the word is placed, dropped or split. Each pass ends with a return
            // except when a non-empty line is closed or an oversized text-indent is reset; the
            // next pass then works on a new or adjusted line. On the fourth pass the word is
            // forced onto the line.
            if (word == null)
            {
                return null;
            }
            FOBlock block = stack.getBlockNotWrapper();
            if (block == null)
            {
                return null;
            }
            // A LineCreationTrigger takes no space: it only makes sure the block has an active
            // line and is recorded in that line's place_if_empty_list. It is marked suppressed
            // only when it caused the line to be created, and here the new line is not pushed onto
            // the stack.
            if (word is LineCreationTrigger)
            {
                // this node is just used to force the creation of a line in a block
                FOLine line = block.getActiveLine();
                // check if we need a new line
                if (line == null)
                {
                    line = makeNewLine(rc, block, stack, word, current_column_number_zerobased);
                    // suppress this node, so that it doesn't affect the rest of the code
                    line.place_if_empty_list.push_back(word);
                    word.suppressed = true;
                    // add the new line
                    if ((line.getParent()) is FOBlock)
                    {
                        FOBlock block_for_line = (FOBlock)line.getParent();
                        block_for_line.push_back_formatted_element(line);
                    }
                    block.setActiveLine(line);
                }
                else {
                    line.place_if_empty_list.push_back(word);
                }
                return null;
            }
            int iteration = -1;
            while (true)
            {
                iteration++;

                BlockOrInlineLevelNode peeked = (BlockOrInlineLevelNode)stack.peek();
                FOLine current_line = block.getActiveLine();
                if (current_line != null)
                {
                    // On a line that so far makes no marks, the behaviour may drop the node
                    // instead of placing it.
                    if (current_line.getMakesNoMarks())
                    {
                        if (behaviour.getWhitespaceTreatmentPreventsCreationOfNewLine(containing_block, word))
                        {
                            // leave out space
                            return null;
                        }
                    }
                }
                else {
                    // There are no lines - make a new one.
                    // If words are pending from the previous line, a new line is made for them regardless of whitespace
                    if (!getWordsArePendingOnPreviousLine(rc, block, stack, word))
                    {
                        if (behaviour.getWhitespaceTreatmentPreventsCreationOfNewLine(block, word))
                        {
                            // NO LINE - leave out space
                            return null;
                        }
                    }
                    // makeNewLine may itself place carried words, so the line can already hold
                    // content when the word is examined below.
                    current_line = makeNewLine(rc, block, stack, word, current_column_number_zerobased);
                    if ((stack.peek()) is FOLine)
                    {
                        stack.pop();
                    }
                    stack.push(current_line);
                    // add the new line
                    if ((current_line.getParent()) is FOBlock)
                    {
                        FOBlock block_for_line = (FOBlock)current_line.getParent();
                        block_for_line.push_back_formatted_element(current_line);
                    }
                    block.setActiveLine(current_line);
                }

                // the line now exists, so lets refer to it in the stack
                peeked = (BlockOrInlineLevelNode)stack.peek();
                // The stack top must be the current line before measuring and spacing, so code
                // working from the stack sees this line as the innermost area; a different line on
                // top is replaced, any other node gets the line pushed over it.
                if (peeked is FOLine)
                {
                    if (!ReferenceEquals(peeked, current_line))
                    {
                        stack.pop();
                        stack.push(current_line);
                    }
                }
                else {
                    stack.push(current_line);
                }
                // A node that ends the line is appended, and clearing the active line makes the
                // next node open a new one.
                if (behaviour.getTerminatesLine())
                {
                    current_line.push_back_suppressing(containing_block, word);
                    block.setActiveLine(null);
                    return null;
                }
                // Edges are set before spacing because applySpaceStartAndEnd reads only activated
                // edges, and before the sums below so their widths are counted.
                activateLeadingEdges(rc, stack, containing_block, current_line, word);
                activateTrailingEdges(rc, stack, containing_block, current_line, word);
                // prev is the line's last node before this word and supplies end spacing in
                // applySpaceStartAndEnd.
                InlineLevelNode prev = current_line.last();
                applySpaceStartAndEnd(word, prev);
                // This has to be done before calculateWidth
                updateDynamicContent(rc, word);
                applyTextTransform(stack, word);
                updateFontSize(rc, word);
                // PCDATA gets a font per letter and its characters translated before measuring;
                // both kinds are measured only after the font size is set.
                if (word is PCDATA)
                {
                    ((PCDATA)word).assign_font_to_each_letter(rc);
                    ((PCDATA)word).translateUnicodeCharsToAscii(rc);
                    calculateWidth(rc, word);
                }
                else {
                    calculateWidth(rc, word);
                }

                // calculate space before
                int nodes_space_before = word.inline_raw_space_start;
                // prev_space_after stays 0 on an empty line, so the resolver runs only when the
                // word or the preceding node has raw space.
                int prev_space_after = 0;
                InlineLevelNode last_node = (InlineLevelNode)current_line.last();
                if (last_node != null)
                {
                    prev_space_after = last_node.inline_raw_space_end;
                }
                // sum_of_words is the width on the line plus active edge widths of the line and
                // this word; it is 0 only when nothing with width precedes, and that case goes to
                // the resolver as its third argument.
                int sum_of_words = current_line.GetSumOfWords();
                sum_of_words += current_line.getSumOfActiveEdges();
                sum_of_words += word.getSumOfActiveEdges();
                if (nodes_space_before != 0 || (last_node != null && prev_space_after != 0))
                {
                    InlineSpaceResolver2 spaceresolver = rc.getInlineSpaceResolver2();
                    SpaceSpecifier specifier = spaceresolver.resolve(last_node, word, sum_of_words == 0);
                    // Only the optimum of the resolved range is used as space_before.
                    word.space_before = specifier.getRange().getOptimum();
                }


                // The behaviour may drop the node as collapsible whitespace once its spacing and
                // width are known; nothing is added to the line then.
                if (behaviour.getIsSuppressedByWhiteSpaceCollapse(current_line, word))
                {
                    // leave the space out
                    return null;
                }

                if (!current_line.empty())
                {
                    if (behaviour.getSuppressSpacesIfWithinRightMarginOfPreceedingWord(current_line, word))
                    {
                        return null;
                    }
                }
                // Total line width if the word is added. Example: 700 on the line, word 250, space
                // before 60 gives 1010 against 1000 available, an overflow of 10.
                int force_width = sum_of_words + word.allocation_ipd + word.space_before;

                int width = getLineWidthAvailable(current_line);
                if (force_width > width)
                {
                    if (behaviour.getShouldTryShrinkingWidth())
                    {
                        force_width = shrink(stack, sum_of_words, force_width, width, current_line, ((FOLeader)word));
                    }
                }
                // Wrapping is decided by the line's containing block-level node, which is cast to
                // FOBlock.
                FOBlock containintBlockForWordWrap = (FOBlock)current_line.getContainingBlockLevelNode();
                eWrap noWrap = getNoWrap(stack, containintBlockForWordWrap);
                // if the line overflows - try compressing it
                if (force_width > width)
                {
                    // compress any spaces that can be compressed in the line
                    force_width = trySpaceCompression(rc, current_line, word, force_width, width);
                    // if overflow, try compressing periods
                    force_width = tryPeriodCompression(rc, current_line, word, force_width, width, noWrap);
                }
                if (force_width > width)
                {
                    int endIndent = containintBlockForWordWrap.get(Ids.LAST_LINE_END_INDENT).getMps(containintBlockForWordWrap);
                    if (endIndent <= 0)
                    {
                        if (force_width <= (width + endIndent))
                        {
                            current_line.push_back_suppressing(containing_block, word);
                            return null;
                        }
                    }
                }
                // Reached after compression, so a word that compression made fit is placed here.
                if (force_width <= width)
                {
                    // the new word will fit on this line
                    current_line.push_back_suppressing(containing_block, word);
                    return null;
                }
                // When a float anchor overflows a line narrowed by floats, the space of a float
                // whose anchor is not yet placed is given back: the left side first, the right
                // only if the left gave nothing. Example: width 800 with start_encroachment 200
                // becomes 1000 and the fit is tested again.
                if (behaviour.getPlacingAFloatAnchor())
                {
                    if (current_line.start_encroachment > 0 || current_line.end_encroachment > 0)
                    {
                        bool do_again = false;
                        if (_left_side_float != null)
                        {
                            ibex4.interfaces.IFloatAnchor anchor = _left_side_float.getAnchor();
                            if (anchor != null)
                            {
                                if (!anchor.getIsPlaced())
                                {
                                    int start_reclaimed = current_line.start_encroachment;
                                    current_line.start_encroachment = 0;
                                    current_line.RecalcContentIPD();
                                    width += start_reclaimed;
                                    do_again = true;
                                }
                            }
                        }
                        if (!do_again)
                        {
                            if (_right_side_float != null)
                            {
                                ibex4.interfaces.IFloatAnchor anchor = _right_side_float.getAnchor();
                                if (anchor != null)
                                {
                                    if (!anchor.getIsPlaced())
                                    {
                                        int end_reclaimed = current_line.end_encroachment;
                                        current_line.end_encroachment = 0;
                                        current_line.RecalcContentIPD();
                                        width += end_reclaimed;
                                    }
                                }
                            }
                        }
                    }
                }
                if (force_width <= width)
                {
                    current_line.push_back_suppressing(containing_block, word);
                    return null;
                }
                // the new word will not fit on this line
                if (current_line.getParent().content_ipd <= 0)
                {
                    // With no content width in the parent, wrapping cannot give more room, so the
                    // word is placed.
                    current_line.push_back_suppressing(containing_block, word);
                    return null;
                }
                if (noWrap == eWrap.no_wrap_visible)
                {
                    // place the word - it sticks out over the end of the line
                    current_line.push_back_suppressing(containing_block, word);
                    return null;
                }
                // Only PCDATA is kept, cut to the room left after the line's content and the space
                // before; any other node is not placed.
                if (noWrap == eWrap.no_wrap_discard)
                {
                    if (word is PCDATA)
                    {
                        int width2 = width - sum_of_words - word.space_before;
                        word.truncateToLength(width2);
                        current_line.push_back_suppressing(containing_block, word);
                    }
                    return null;
                }
                // The overflowing node is only logged and is not placed.
                if (noWrap == eWrap.no_wrap_error)
                {
                    Logger.getLogger().info("overflow=\"error-if-overflow\", failed to add word to line");
                    return null;
                }
                // this is used to stop an infinite loop
                if (iteration > 2)
                {
                    // On the fourth pass the word is placed even though it overflows, so the loop
                    // always ends.
                    current_line.push_back_suppressing(containing_block, word);
                    return null;
                }
                // if the current line is not empty then we should make a new line
                // if it is then the word just has to dangle over the margin
                if (current_line.empty() == false)
                {
                    // Closing the line makes the next pass open a new one through makeNewLine,
                    // which may also move kept words from the end of this line to join the word.
                    block.setActiveLine(null);
                }
                else {
                    // A negative width on an empty line means the text-indent exceeds the line;
                    // the indent is reset to zero and the loop tries again.
                    if (width < 0)
                    {
                        Logger.getLogger().warning("text-indent on line exceeds available space on line, changing to zero");
                        current_line.setTextIndent(0);
                        current_line.content_block_progression_dimension = current_line.allocation_ipd;
                    }
                    else {
                        // Without splitting, the word is placed whole on the empty line and
                        // overhangs it.
                        if (getWordCanBeSplit() == false)
                        {
                            if (current_line.empty())
                            {
                                current_line.push_back_suppressing(containing_block, word);
                                return null;
                            }
                            block.setActiveLine(null);
                        }
                        else {
                            InlineLevelNode newWord = null;
                            if (word is PCDATA)
                            {
                                // The split gets the line's available width as room; the part
                                // returned is what placeNormally hands back for the caller to
                                // place next.
                                newWord = splitWord(rc, stack, current_line, word, width);
                                // Abort infinite loop
                                if (newWord == null || newWord.getLetterCount() == 0 || word.getLetterCount() == 0)
                                {
                                    // If splitting yields nothing or leaves either part without
                                    // letters, the whole word is placed so the loop ends.
                                    current_line.push_back_suppressing(containing_block, word);
                                    return null;
                                }
                            }
                            return newWord;
                        }
                    }
                }
            }
        }
    }
}
