/*
 * Models a block that holds a tree of block and inline children and turns it, during layout, into
 * a flat sequence of formatted lines and nested blocks. positionChildElementsImpl clears that
 * sequence, lets ChildPlacer fill it from the children, then aligns the lines and recomputes the
 * block's height. Paging code then asks the sequence whether widows and orphans allow a split,
 * splits it through SolutionHelper, and trims consumed children from the tree. Bidirectional text
 * is handled afterwards by regrouping consecutive lines into paragraphs and rebuilding them in
 * visual order. The source children and the formatted sequence are separate lists, and most
 * methods read only one of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ibex4.bidi;
using ibex4.collections;
using ibex4.constants;
using ibex4.creation;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.regions;
using ibex4.utils;
using ibex4.utils.columnwidthcalcs;
using ibex4.visitors;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Children (_children) hold the document tree; m_formatted_elements holds the layout result
	/// and is cleared and rebuilt on every positioning pass, so the two lists are never kept in
	/// step automatically.
	/// </summary>
	internal class FOBlock
		: BlockLevelNode,
			ibex4.interfaces.IContainBlocks,
			 IParentOfBlockOrInlineLevelNodeList, IContainFootnotes,ITextDestination, IVisitable, SupportsPartialSolutions, IPushbackInlineChild, IHasVerticalChildren, IHasChildren, ICloneable, IPDFWritable
	{
		   /// <summary>
		   /// Line currently being filled while ChildPlacer places inline children; reset to null
		   /// once placement finishes.
		   /// </summary>
		   private FOLine _active_line=null;
		   /// <summary>
		   /// Layout output in top-to-bottom order, mixing FOLine objects and block-level nodes;
		   /// duplicates are rejected by the push_back_formatted_element overloads.
		   /// </summary>
		   public   ExtendedList<IFormattedLineOrBlock> m_formatted_elements=new ExtendedList <ibex4.interfaces.IFormattedLineOrBlock>();
		   protected ExtendedList<BlockOrInlineLevelNode> _children=new ExtendedList<BlockOrInlineLevelNode>();
		   private eWhitespaceTreatment _whitespace_treatment;
		   private eLinefeedTreatment _linefeed_treatment;
		   private eWhitespaceCollapse _collapseWhitespace;
		   /// <summary>
		   /// Created lazily on the first addFootnote, so null means no footnote has ever been
		   /// attached.
		   /// </summary>
		   private ExtendedList<FOFootnote> m_footnotes=null;

		   public FOBlock(RenderingContext rc)
			: base(rc)
		{
		}

		protected override IEnumerable getChildrenDownPageForSplitting()
		{
			// Splitting walks the formatted lines and blocks, not the source children.
			return this.getFormattedLinesAndBlocksEnumerable();
		}

		// design change : add method to object protocol
		public void add(BlockLevelNode child)
		{
			// Footnotes must go through addFootnote instead; null children are silently ignored.
			if (child is FOFootnote)
				Logger.getLogger().severe("child of composite block is footnote and should not be (1)");
			else if (child != null) {
				_children.push_back(child);
				child.setParent(this);
			}
		}

		public void addFootnote(FOFootnote fnote)
		{
			if (fnote != null) {
				// Lazily creates the list, and the Contains check keeps a footnote from being
				// recorded twice.
				if (m_footnotes == null) {
					m_footnotes = new ExtendedList<FOFootnote>();
				}
				if (m_footnotes.Contains(fnote) == false) {
					m_footnotes.push_back(fnote);
				}
			}
		}

		public void deleteFootnote(FOFootnote fnote)
		{
			if (fnote != null &&  m_footnotes != null) {
			   m_footnotes.remove(fnote);
			}
		}

		/// <summary>
		/// Lets subclasses return their own type when a copy of the block is needed.
		/// </summary>
		public virtual FOBlock createObjectOfSameClass(RenderingContext rc)
		{
			return new FOBlock(rc);
		}

		/// <summary>
		/// Returns true when the widows and orphans settings should stop this block being split.
		/// With widows=2 and orphans=2 (sum 4) and three formatted lines, the line count 3 stays
		/// below 4, so the split is prevented unless one of the escape cases below applies.
		/// </summary>
		public override bool getWidowsAndOrphansPreventSplit(int widows, int orphans)
		{
		   // A sum of zero means neither rule is active, and an empty block has nothing to
		   // protect.
		   if (widows + orphans == 0) return false;
		   if (ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements))
				return false;
		   // A single formatted element: a lone line can never be split, and a lone nested block
		   // is asked the same question recursively.
		   if (m_formatted_elements.size() == 1) {
				BlockOrInlineLevelNode m = (BlockOrInlineLevelNode)
					m_formatted_elements.first();
				if (m is FOLine) {
					return true;
				} else if (m is BlockLevelNode) {
					return ((BlockLevelNode)m).getWidowsAndOrphansPreventSplit(widows,orphans);
				} else return false;
		   }
		   int c = 0;
		
		   bool all_lines = true;
		   // Counts leading lines, stopping at the first nested block or once enough lines are
		   // found to satisfy both rules.
		   foreach (BlockOrInlineLevelNode m in m_formatted_elements) {
				if (m is FOLine) {
					c++;
				} else {
					all_lines = false;
					break;
				}
				if (c >= widows + orphans) break;
		   }

		   // Enough lines exist to leave the required counts on each side of a break.
		   if (c >= widows + orphans) return false;
		   
		   // When the setting is on, any of the first widows+orphans+1 elements that is a line
		   // containing an image cancels the prevention.
		   if (m_rc!=null &&  m_rc.Settings.DisableWidowsForLinesWithImages) {
				// search for the first three lines, and use widows-and-orphans only if there isn't that image there
				// that's to cover the header label which sits with an image - because widows-and-orphans breaks before processing on images
				for (int k=0; k<widows+orphans+1; k++) {
					if (k<m_formatted_elements.size()) {
							ObjectWithAttributes oo=(ObjectWithAttributes) m_formatted_elements.getAt(k);
							if (oo is FOLine) {
								FOLine line=(FOLine) oo;
								if (line.getContainsAnImage())
								   return false;
							}
					}
				}
		   }

		   // A nested block among the elements also lets the split proceed, because all_lines is
		   // false and the method falls through to false.
		   if (all_lines && c < widows + orphans) {
				if (m_formatted_elements.size() > 1) {
					ObjectWithAttributes oo1 = (ObjectWithAttributes) 
						m_formatted_elements.getAt(0);
					ObjectWithAttributes oo2 = (ObjectWithAttributes) 
						m_formatted_elements.getAt(1);
					// Two lines whose block-progression dimension both exceed 60000 are allowed to
					// separate, so only the shorter cases stay together.
					if (oo1 != null && oo2 != null && oo1 is FOLine && oo2 is FOLine) {
						// if we only have two lines, and they are very long, then
						// it is fairly safe to split between them, despite widows-and-orphans
						int long_width = 60000;
						if (oo1.allocation_block_progression_dimension > long_width
							&& oo2.allocation_block_progression_dimension > long_width)
							   return false;
					}
				}
				return true;
		   } else return false;
		}

		/// <summary>
		/// Looks only at the final source child, and returns null when that child is inline or when
		/// there are no children.
		/// </summary>
		public BlockLevelNode getLastBlockLevelChild()
		{
		   if (_children != null && _children.size() > 0) {
				Object last = _children.last ();
				if (last is BlockLevelNode) {
					// m_children records order of children
					return (BlockLevelNode) last;
				}
		   }
		   return null;
		}

		/// <summary>
		/// Order matters: reference areas are vertically aligned first, then relative positioning
		/// is applied to this block, then each formatted child is processed.
		/// </summary>
		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			if (this is AReferenceArea) {
				VerticalAlignmentHelperForFOBlock v
				 = rc.getVerticalAlignmentHelper(this);
				if (v != null) {
					v.align(this);
				}
			}
			
			applyAnyRelativePositioning();
			
			performPostLayoutExpansionAndAlignmentOfChildren(rc);
		 }

		 /// <summary>
		 /// Nested blocks run their full post-layout pass; lines only pass the call to their own
		 /// children.
		 /// </summary>
		 public  void performPostLayoutExpansionAndAlignmentOfChildren(RenderingContext rc)
		{
			if (!ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements)) {
				foreach (ObjectWithAttributes m in m_formatted_elements) {
					if (m is BlockLevelNode) {
						BlockLevelNode b = (BlockLevelNode) m;
						b.performPostLayoutExpansionAndAlignment(rc);
					} else if (m is FOLine) {
						((FOLine) m).performPostLayoutExpansionAndAlignmentOfChildren(rc);
					}
				}
			}
		}

		/// <summary>
		/// Checks source children, not formatted elements; an empty block returns true.
		/// </summary>
		public  bool allChildrenHaveKeepWithNext()
		{
			foreach (ObjectWithAttributes b in _children) {
					if (!b.getHasKeepWithNextWithinPageOrColumn()) {
						return false;
					}
				}
			return true;
		}
		
		/// <summary>
		/// Height is recomputed from scratch: borders and padding plus, for every formatted element
		/// that is not absolutely positioned, its own height and its space before and after.
		/// Example: 2000 of borders and padding plus two 12000 lines, one with 1000 space after,
		/// gives 27000.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			allocation_block_progression_dimension=0;
			
			// also need to add the borders and padding
			int borders_and_padding_vertical=this.getBordersAndPaddingBlockProgressionDimension();
			allocation_block_progression_dimension+=borders_and_padding_vertical;

			int minimumWhenZeroLength=0;
			if (m_formatted_elements!=null && m_formatted_elements.size()>0) {

				foreach (BlockOrInlineLevelNode m in m_formatted_elements) {
					if (!m.getIsAbsolutelyPositioned()) {
						allocation_block_progression_dimension+=m.allocation_block_progression_dimension;
						allocation_block_progression_dimension+=m.space_before;
						allocation_block_progression_dimension+=m.space_after;
					}
				}
			} 
			
			// minimumWhenZeroLength is 0, so this only clamps a negative total to zero.
			allocation_block_progression_dimension=System.Math.Max (allocation_block_progression_dimension, minimumWhenZeroLength);
			
			// A specified block-progression dimension may override the summed value here, and the
			// content height below is derived from whatever value results.
			setBlockProgressionDimensionIfSpecified(false);

			// Continuing the example, content height is 27000 - 2000 = 25000.
			content_block_progression_dimension=allocation_block_progression_dimension 
					- borders_and_padding_vertical;
			
		}

		public override bool getCanContainCharacterData()
		{
			return true;
		}

		/// <summary>
		/// Returns early when there are no source children, but measures the formatted lines and
		/// blocks.
		/// </summary>
		public override void getLengthOfLongestLineForTableAutoFormat(MinContent mc)
		{
			if (_children == null || _children.size() < 1) return;
			foreach (BlockOrInlineLevelNode o in m_formatted_elements) {
				if (o is FOLine) {
					((FOLine) o).getLengthOfLongestLineForTableAutoFormat(mc);
				} else if (o is BlockLevelNode) {
					((BlockLevelNode) o).getLengthOfLongestLineForTableAutoFormat(mc);
				}
			}
			// use 100 if cannot calculate, for whatever reason
			if (mc.contentWidth == 0) mc.contentWidth = 100;
		}


		public void clearFootnotes()
		{
			if (m_footnotes != null)
				m_footnotes.clear();
		}

		/// <summary>
		/// Does nothing without a region or when no footnote was ever attached; footnotes are
		/// handed over without being removed from this block.
		/// </summary>
		public void copyFootnotesToFootnoteRegion(RenderingContext rc, FORegion region)
		{
			if (region == null) return;
			if (m_footnotes == null) return;
			foreach (FOFootnote o in m_footnotes) {
				region.addUnpositionedFootnote (o);
			}
		}
		//
		//  XMLWhitespace handling
		//
		public  eWhitespaceTreatment getWhitespaceTreatment()
		{
			return _whitespace_treatment;
		}
		public  eLinefeedTreatment getLinefeedTreatment()
		{
			return _linefeed_treatment;
		}
		/// <summary>
		/// Resolves the three whitespace properties into enums after attributes are set; each falls
		/// back to a default when the value is unrecognised. Unsupported treat-as-zero-width-space
		/// logs a warning and keeps treat_as_space.
		/// </summary>
		public override void updateAfterAttributesSet()
	   {
			_linefeed_treatment = eLinefeedTreatment.treat_as_space;
			string s = get(Ids.LINEFEED_TREATMENT).getString(this);
			if ("ignore".Equals(s)) {
				_linefeed_treatment = eLinefeedTreatment.ignore;
			} else if ("preserve".Equals(s)) {
				_linefeed_treatment = eLinefeedTreatment.preserve;
			} else if ("treat-as-zero-width-space".Equals(s)) {
				Logger.getLogger().warning("treat-as-zero-width-space is not supported");
			}
			// Default is ignore_if_surrounding_linefeed; only the four listed values change it.
			_whitespace_treatment = eWhitespaceTreatment.ignore_if_surrounding_linefeed;
			s = get(Ids.WHITE_SPACE_TREATMENT).getString(this);
			if ("ignore".Equals(s)) {
				_whitespace_treatment = eWhitespaceTreatment.ignore;
			} else if ("preserve".Equals(s)) {
				_whitespace_treatment = eWhitespaceTreatment.preserve;
			} else if ("ignore-if-before-linefeed".Equals(s)) {
				_whitespace_treatment = eWhitespaceTreatment.ignore_if_before_linefeed;
			} else if ("ignore-if-after-linefeed".Equals(s)) {
				_whitespace_treatment = eWhitespaceTreatment.ignore_if_after_linefeed;
			}
			// Only the literal string false turns collapsing off.
			_collapseWhitespace = eWhitespaceCollapse.collapse;
			s = get(Ids.WHITE_SPACE_COLLAPSE).getString(this);
			if ("false".Equals(s)) {
				_collapseWhitespace = eWhitespaceCollapse.preserve;
			}			
		}
		public eWhitespaceCollapse getWhitespaceCollapse()
		{
			return _collapseWhitespace;
		}
		// writer interface
		public virtual IPDFWriter getWriter()
		{
			return new PDFFOBlockWriter();
		}

		/// <summary>
		/// pop runs even when the visitor has finished, so the push and pop always stay balanced;
		/// the visitor chooses whether it sees the laid-out elements or the source tree.
		/// </summary>
		public override void accept(IVisitor visitor)
		{
			visitor.push(this);
			visitor.visit(this);
			if (visitor.getFinished() == false) {
				if (visitor.getVisitFormattedElements()) {
					if (m_formatted_elements != null && !m_formatted_elements.empty())
						m_formatted_elements.accept(visitor);
				} else {
					if (_children != null)
						_children.accept(visitor);
				}
			}
			visitor.pop();
		}

		public override bool getAllowsText()
		{
			return true;
		}

		/// <summary>
		/// Delegates vertical layout to SolutionHelper, with the adaptor exposing this block's
		/// formatted elements to it.
		/// </summary>
		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
		{
			SolutionHelper sh = new SolutionHelper();

			SolutionHelperAdaptor sha = new SolutionHelperAdaptor_FOBlock(rc,this); 

			sh.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, sha, current_column_number);
			
			return;

		}

		/// <summary>
		/// Called on the tail part after a split, with the head part as the argument. The head's
		/// footnote list is replaced by a fresh one, then every footnote whose number is found by
		/// visiting the head's tree moves from this block to the head.
		/// </summary>
		public void fixFootnotesOnSplit(FOBlock head)
		{
			// jump if we haven't got any footnotes
			if (this.m_footnotes == null) return;
			if (m_footnotes.empty()) return;
			
			head.m_footnotes=new ExtendedList <FOFootnote>();
			
			ExtendedList<int> ids=new ExtendedList <int>();
			IVisitor v=new GetAllFootnoteIds(ids);
			head.accept(v);
			
			// if the ids_on_this_page has a footnote that exists on my
			// footnote list, it shouldn't be my footnote list any more
			// as it has been split and should be in the head or tail

			if (!ids.empty()) {
				// The index advances only when nothing is removed, because remove_at shifts the
				// next footnote into position k.
				for (int k=0; k<m_footnotes.size(); ) {
				  FOFootnote fn=(FOFootnote) m_footnotes.getAt(k);
				  if (ids.Contains(fn.getFootnoteNumber())) {
					head.m_footnotes.push_back(fn);
					m_footnotes.remove_at(k);
				  } else k++;
				}
			}
		}
		
		/// <summary>
		/// Splitting is delegated to SolutionHelper with the same adaptor used to build partial
		/// solutions, so both stages see the block the same way.
		/// </summary>
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region,  Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
		{
			SolutionHelperAdaptor sha = new SolutionHelperAdaptor_FOBlock(rc,this); 

			SolutionHelper sh = new SolutionHelper();
			BlockLevelNode result = sh.splitForVerticalLayout(rc, stack, region, best, sha, regionUnpositionedBlocks, current_column_number);
			
			return result;
		}
		
		/// <summary>
		/// Only the last formatted element is touched, and only when it is a line still being
		/// filled.
		/// </summary>
		public void spaceoutAndCheckOverflow(RenderingContext rc, AreaStack stack, bool isLastLineInBlock)
		{
			if (!ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements))
			{
				BlockOrInlineLevelNode o = (BlockOrInlineLevelNode)
					m_formatted_elements.last();
				if (o is FOLine) {
					FOLine so_far=(FOLine) o;
					so_far.spaceoutAndCheckOverflow(rc,isLastLineInBlock);
				}
			}
		}

		/// <summary>
		/// Finishes the paragraph's final line: spaces it out as a last line, marks it as ended by
		/// a block-level node, and adds its height to the running total.
		/// </summary>
		public void alignAndSpaceOutLastLineOfPara(RenderingContext rc, AreaStack stack)
		{
			if (ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements)) return;
			BlockOrInlineLevelNode o = (BlockOrInlineLevelNode)
				m_formatted_elements.last();
			if (!(o is FOLine)) return;
			FOLine so_far=(FOLine) o;
			so_far.spaceoutAndCheckOverflow(rc,true);
			so_far.setTerminatedByBlockLevelNode(true);

			cumulative_block_progression_dimension += so_far.allocation_block_progression_dimension;
		}

		//////////////////////////////////////////////////////////////
		//
		//      The code for managing m_formatted_elements
		//
		
		public  int getFormattedLinesAndBlocksCount()
		{
			if (m_formatted_elements == null) return 0;
			return m_formatted_elements.size();
		}

		/// <summary>
		/// A null list yields an empty enumerator rather than null, so callers can iterate without
		/// checking.
		/// </summary>
		public System.Collections.IEnumerator getFormattedLinesAndBlocksEnumerator()
		{
			if (m_formatted_elements == null) {
				return new ExtendedList<IFormattedLineOrBlock>().GetEnumerator();
			}
			return m_formatted_elements.GetEnumerator();
		}

		public System.Collections.IEnumerable getFormattedLinesAndBlocksEnumerable()
		{
			if (m_formatted_elements == null) {
				return new ExtendedList<IFormattedLineOrBlock>();
			}
			return m_formatted_elements;
		}
		
		/// <summary>
		/// Both overloads skip an element already in the list, so a line or block can't appear
		/// twice.
		/// </summary>
		public  void push_back_formatted_element(FOLine line)
		{
			if (!m_formatted_elements.contains(line)) {
				m_formatted_elements.push_back(line);
			}
		}

		public  void push_back_formatted_element(BlockLevelNode block)
		{
			if (!m_formatted_elements.contains(block)) {
				m_formatted_elements.push_back(block);
			}
		}
		
		/// <summary>
		/// Returns null for an empty list; the cast assumes every formatted element is a
		/// BlockOrInlineLevelNode.
		/// </summary>
		public  BlockOrInlineLevelNode firstLineOrBlock()
		{
			if (ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements))
				return null;
			return (BlockOrInlineLevelNode) m_formatted_elements.first();
		}
		
		/// <summary>
		/// Removes the first formatted element and drops the source children it consumed, returning
		/// the element. Returns null, removing nothing, if either list is empty.
		/// </summary>
		public ibex4.formattingobjects.BlockOrInlineLevelNode
			removeFirstLineOrBlockAndRemoveElementsFromFOTree ()
		{
			if (ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements)
				|| ExtendedList<BlockOrInlineLevelNode>.empty(_children)) 
			{
				return null;
			}
			BlockOrInlineLevelNode b = (BlockOrInlineLevelNode)
				m_formatted_elements.remove_first();
				
			if (b is BlockLevelNode) {
				this.removeFirstLineOrBlockAndRemoveElementsFromFOTree_block (
					(BlockLevelNode) b);
			} else 
			if (b is FOLine) {
				this.removeFirstLineOrBlockAndRemoveElementsFromFOTree_line (
					(FOLine) b);
			}
			
			return b;

		}
		
		/// <summary>
		/// Drops every child up to and including the block. Example: with the block at index 2, the
		/// first three children go. If the block is not a direct child, nothing is removed.
		/// </summary>
		private void removeFirstLineOrBlockAndRemoveElementsFromFOTree_block (BlockLevelNode block)
		{
			int count_before=0;
			bool found=false;
			for (; count_before<_children.size(); count_before ++) {
				if (block==_children.getAt(count_before)) {
					found=true;
					break;
				}
			}
			if (found) {
				_children.remove_first_n(count_before+1);
			}
		}

		/// <summary>
		/// Finds how much of the source tree the removed line used, working from the line's final
		/// word.
		/// </summary>
		private void removeFirstLineOrBlockAndRemoveElementsFromFOTree_line (FOLine line)
		{
			if (empty() || line.empty()) return;

			InlineLevelNode last_word = line.last();
			// Simple case: the last word is a direct child, so it and everything before it are
			// removed.
			int index = _children.find(last_word);
			if (index != -1) {
				_children.remove_first_n(index + 1);
				return;
			}

			// By now the line has already been removed, so this is the element after it; when that
			// is a block, every child before that block is dropped and the block is kept.
			if (m_formatted_elements != null) {
				ObjectWithAttributes first = (ObjectWithAttributes) m_formatted_elements.first();
				if (first is BlockLevelNode) {
					index = _children.find((BlockLevelNode) first);
					if (index != -1) {
						_children.remove_first_n(index);
					}
					return;
				}
			}

			if (line.empty()) return;
			last_word = (InlineLevelNode) line.getAt(line.size() - 1);
			if (last_word == null) return;

			// search the children for the one which holds the last word of the line
			bool found = false;
			// Otherwise the word sits inside a nested inline, so each child is visited until one
			// contains it.
			WordFindingVisitor finder = new WordFindingVisitor(last_word);
			for (int i = 0; i < _children.size(); i++) {
				ObjectWithAttributes child = _children.getAt(i);
				if (child is IVisitable) {
					((IVisitable) child).accept(finder);
					if (finder.getFound()) {
						found = true;
						break;
					}
				}
			}
			if (!found) return;

			// walk down the path to the word, dropping everything before it at each level
			ExtendedList<ObjectWithAttributes> found_stack = finder.getFoundStack();
			// found_stack lists the path from a direct child down to the word. At each depth the
			// current child list is trimmed to start at the node on that path, which is kept, then
			// the walk moves into that node's children. It stops when a node isn't found or has no
			// inline children.
			ExtendedList<BlockOrInlineLevelNode> level = _children;
			int depth = 0;
			while (true) {
				if (level == null || level.empty()) break;
				if (!(ExtendedList<ObjectWithAttributes>.size(found_stack) > depth)) break;

				BlockOrInlineLevelNode node = (BlockOrInlineLevelNode) found_stack.getAt(depth);
				int position = level.find(node);
				if (position == -1) break;

				// Rebuilding the list in place keeps the same list object, so the parent's
				// reference to its child list stays valid.
				ExtendedList<BlockOrInlineLevelNode> remaining = new ExtendedList<BlockOrInlineLevelNode>();
				for (int k = position; k < level.size(); k++) {
					remaining.Add(level.getAt(k));
				}
				level.clear();
				level.add_range_front(remaining);
				if (level.empty()) break;

				ObjectWithAttributes head = remaining.first();
				if (head is InlineLevelNode && head is IInlineLevelNodeWithChildren) {
					level = ((IInlineLevelNodeWithChildren) head).getChildren();
				} else {
					break;
				}
				depth++;
			}
		}

		//
		// If there aren't enough accepted lines left after we have widows-and-orphans set
		// then the accepted lines will be pulled onto the next page. This means that we
		// exclude that one number of pages when the without viewport and the with viewport
		// perfectly fit the area segments
		//
		public bool getRemainingLinesAreNotEnoughForWidows(int accepted)
		{
				// are there any remaining lines
				if (ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements)) {
					return false;
				}
				
				if (! (accepted < m_formatted_elements.size())) {
					// nothing followed the accepted lines
					return false;
				}

			   int w=get(Ids.WIDOWS).getInteger(this);
			   if (w==0) {
					return false;
			   }

			   // More than widows lines remaining means the break can stay where it is.
			   if (m_formatted_elements.size() - accepted>w) {
					// there are enough lines left that the widows could not be pulled off
					return false;
			   }

				bool non_empty_lines=false;
				// Any nested block among the remaining elements ends the check with false.
				for (int i=accepted;i<m_formatted_elements.size();i++) {
					BlockOrInlineLevelNode o = (BlockOrInlineLevelNode)
						m_formatted_elements.getAt(i);
					if (!(o is FOLine)) {
						return false;
					}
					FOLine line=(FOLine)o;
					if (!line.getContainsOnlyLineFeedsOrEmpty()) {
						non_empty_lines=true;
					}
				}
				// maybe the remaining objects are empty lines
				if (!non_empty_lines) {
					return false;
				}
			   
				// Scans the first widows+1 formatted elements from the start of the block, not
				// from the accepted position.
				if (m_rc!=null &&  m_rc.Settings.DisableWidowsForLinesWithImages) {
					// search for the first three lines, and use widows-and-orphans only if there isn't that image there
					// that's to cover the header label which sits with an image - because widows-and-orphans breaks before processing on images
					for (int k=0; k<w+1; k++) {
						if (k<m_formatted_elements.size()) {
								ObjectWithAttributes oo=(ObjectWithAttributes) m_formatted_elements.getAt(k);
								if (oo is FOLine) {
									FOLine line=(FOLine) oo;
										if (line.getContainsAnImage())
										   return false;
								}
						}
					}
				}
				return true;
		}
		
		/// <summary>
		/// Aligns every line not yet aligned. Nested blocks are skipped, and the last line of the
		/// whole block is found first so it can be treated as final.
		/// </summary>
		private  void alignAllLines(RenderingContext rc, AreaStack stack)
		{
		   if (ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements)) {
			    return;
		   }

		   LineList lines=new LineList();
		   foreach (Object o in m_formatted_elements) {
				if (o is FOLine) {
				  lines.push_back((FOLine) o);
				}
		   }
		   if (lines.empty()) return;
		   FOLine last=(FOLine) lines.last();

		   foreach (FOLine o in lines) {
				if (!o.getAligned()) {
					// Treated as a final line when it is the block's last line, is followed by a
					// block-level node or ends in a linefeed. An ordinary middle line gets false.
					bool d =  !((o!=last) && (!o.getTerminatedByBlockLevelNode())) ||
						o.getTerminatedByLineFeed();
						
					o.ExpandLeadersThenAlignThenPositionWords(rc, this, d);
				}
		   }
		}

		public override bool getCanContainBlockLevelChildren()
		{
			return true;
		}

		public override bool getCanContainInlineLevelChildren()
		{
			return true;
		}

		public FOLine getActiveLine()
		{
			return _active_line;
		}

		public void setActiveLine(FOLine line)
		{
			_active_line = line;
		}

		/// <summary>
		/// The steps run in a fixed order: fresh output list, placement, clearing the active line,
		/// last-line indent, final-line spacing, alignment of all lines, then height. Alignment
		/// must follow placement, and the height must follow alignment.
		/// </summary>
		public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased)
		{
		   bool block_ended_with_forced_page_break=false;
		   clearFormattedElements();

		   // The return value reports whether placement ended at a forced page break, and is
		   // passed back to the caller unchanged.
		   block_ended_with_forced_page_break=ChildPlacer.placeChildren (rc,stack,bpd_limit,discardOverflow,spacing,this,this,current_column_number_zerobased);
		   
		   this._active_line=null;

		   if (GetHasProperty(Ids.LAST_LINE_END_INDENT) == true) {
				fixLastLineEndIndent(rc);
		   }
		   alignAndSpaceOutLastLineOfPara(rc,stack);
		   alignAllLines(rc,stack);

		   // A locked block-progression dimension keeps its current height.
		   if (!getBPDLocked()) recalculateOwnBlockProgressionDimension(rc);

		   return block_ended_with_forced_page_break;
		}

		public override string ToString()
		{
			return "fo:block id=" + id();
		}

		private   void fixLastLineEndIndent(RenderingContext rc)
		{
			if (GetHasProperty(Ids.LAST_LINE_END_INDENT) == false) return;

			// Only a negative last-line-end-indent on a block with at least two formatted elements
			// and a final line is looked at further.
			int val = get(Ids.LAST_LINE_END_INDENT).getMps(this);
			if (val >= 0) return;
			// (as this adjusts fo:line content - not the fo:block itself)
			if (ExtendedList<IFormattedLineOrBlock>.size(m_formatted_elements) < 2) return;
			Object obj = m_formatted_elements.last();
			if (!(obj is FOLine)) return;
			FOLine lst=(FOLine) obj;
			int sum_of_words=lst.GetSumOfWords();
			if (lst.content_ipd+val<=sum_of_words) return;
		}

		public  void clearFormattedElements()
		{
			   if (!ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements)) {
					m_formatted_elements.clear();
			   }
		}

		/// <summary>
		/// The requested space goes on the last formatted element, and this block's height is
		/// recomputed so it includes that space.
		/// </summary>
		public override void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter)
		{
		   if (ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements)) return;
		   ObjectWithAttributes oo = (ObjectWithAttributes) m_formatted_elements.last();
		   oo.space_after = requestedSpaceAfter;

		   this.recalculateOwnBlockProgressionDimension (rc);
		}

		/// <summary>
		/// Estimates widths for table auto layout, unless widths are specified. Inline children run
		/// side by side, so their text widths add up; block children stack, so each measure is a
		/// maximum. Example: inline children with longest words 3000 and 4000 give 4000, or 7000
		/// under no-wrap, before border and padding.
		/// </summary>
		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			AutoData result = new AutoData();
			if (checkForSpecifiedWidths(result)) {
				return result;
			}

			bool no_wrap = "no-wrap".Equals(get(Ids.WRAP_OPTION).getSpecifiedWithUnits());
			foreach (BlockOrInlineLevelNode child in _children) {
				if (child is InlineLevelNode) {
					AutoData child_data = child.getCalculateAutoDataImpl(rc, depth);
					// This block's inline border and padding are added to each child's longest
					// word before it is combined.
					int border_and_padding = getBorderAndPaddingInline();
					if (child_data != null) {
						child_data.longest_word_mps += border_and_padding;
						result.all_words_mps += child_data.all_words_mps;
						if (no_wrap) {
							// without wrapping the words of the inlines run together
							result.longest_word_mps += child_data.longest_word_mps;
						} else {
							result.longest_word_mps = System.Math.Max(result.longest_word_mps, child_data.longest_word_mps);
						}
						result.maximum_width_specified = System.Math.Max(result.maximum_width_specified, child_data.maximum_width_specified);
						result.minimum_width_specified = System.Math.Max(result.minimum_width_specified, child_data.minimum_width_specified);
					}
				} else if (child is BlockLevelNode) {
					AutoData child_data = child.getCalculateAutoDataImpl(rc, depth);
					int border_and_padding = getBorderAndPaddingInline();
					if (child_data != null) {
						child_data.longest_word_mps += border_and_padding;
						result.all_words_mps = System.Math.Max(result.all_words_mps, child_data.all_words_mps);
						result.longest_word_mps = System.Math.Max(result.longest_word_mps, child_data.longest_word_mps);
						result.maximum_width_specified = System.Math.Max(result.maximum_width_specified, child_data.maximum_width_specified);
						result.minimum_width_specified = System.Math.Max(result.minimum_width_specified, child_data.minimum_width_specified);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Runs bidi only when needed: for any writing mode other than lr-tb, or when some line
		/// reports it needs bidi or shaping. Skipped entirely when the settings disable it.
		/// </summary>
		public void applyBidiToBlock(RenderingContext rc)
		{
			if (ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements)) return;
			if (rc.Settings.DisableBIDI) return;

			bool needs_bidi = false;
			string writing_mode = get(Ids.WRITING_MODE).getSpecifiedWithUnits();
			if (!writing_mode.Equals("lr-tb")) {
				needs_bidi = true;
			} else {
				foreach (BlockOrInlineLevelNode node in m_formatted_elements) {
					if (node is FOLine) {
						FOLine line = (FOLine) node;
						if (line.getRequiresBidiOrShaping()) {
							needs_bidi = true;
							break;
						}
					}
				}
			}
			if (!needs_bidi) return;

			ExtendedList<object> lines_in_para = new ExtendedList<object>();
			int start_embedding_level = 0;
			// rl-tb starts the algorithm at embedding level 1 (right to left); every other mode
			// starts at 0.
			if ("rl-tb".Equals(writing_mode)) {
				start_embedding_level = 1;
			}

			// consecutive lines form a paragraph, blocks between them end it
			ExtendedList<object> new_formatted_elements = new ExtendedList<object>();
			// Each run of consecutive lines is reordered as one paragraph, and any nested block is
			// copied across between runs in its original position.
			foreach (BlockOrInlineLevelNode node in m_formatted_elements) {
				if (node is FOLine) {
					lines_in_para.push_back(node);
				} else {
					if (!ExtendedList<object>.empty(lines_in_para)) {
						BidiOneParagraph(rc, lines_in_para, start_embedding_level, new_formatted_elements);
						lines_in_para.clear();
					}
					new_formatted_elements.push_back(node);
				}
			}
			if (!ExtendedList<object>.empty(lines_in_para)) {
				BidiOneParagraph(rc, lines_in_para, start_embedding_level, new_formatted_elements);
			}

			// The rebuilt sequence replaces the old one in the same list object.
			m_formatted_elements.clear();
			m_formatted_elements.add_range(new_formatted_elements);
		}

		private bool arrayContains(int[] array, int value)
		{
			if (array == null) return false;
			for (int i = 0; i < array.Length; i++) {
				if (array[i] == value) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Both helpers expect lines_in_para to hold only FOLine objects; the foreach casts each
		/// entry.
		/// </summary>
		private void removeInactiveEdges(ExtendedList<object> lines_in_para)
		{
			if (ExtendedList<object>.empty(lines_in_para)) return;
			foreach (FOLine line in lines_in_para) {
				line.removeInactiveEdges();
			}
		}

		private void removeMarkers(ExtendedList<object> lines_in_para)
		{
			if (ExtendedList<object>.empty(lines_in_para)) return;
			foreach (FOLine line in lines_in_para) {
				line.removeMarkers();
			}
		}

		/// <summary>
		/// Reorders one paragraph of lines into visual order and appends the rebuilt lines to
		/// new_formatted_elements. A single line holding only linefeeds or nothing is passed
		/// through untouched.
		/// </summary>
		public void BidiOneParagraph(RenderingContext rc, ExtendedList<object> lines_in_para, int bidi_start_embedding_level, ExtendedList<object> new_formatted_elements)
		{
			if (ExtendedList<object>.empty(lines_in_para)) return;

			if (lines_in_para.size() == 1) {
				FOLine only_line = (FOLine) lines_in_para[0];
				if (only_line.getContainsOnlyLineFeedsOrEmpty()) {
					new_formatted_elements.push_back(only_line);
					return;
				}
			}

			ExtendedList<BidiType> types = new ExtendedList<BidiType>();
			ExtendedList<Letter> letters = new ExtendedList<Letter>();
			ExtendedList<int> line_breaks = new ExtendedList<int>();

			// Edges and markers are stripped from the lines only during the final bidi pass.
			if (rc.getInFinalBidiProcessing()) {
				removeInactiveEdges(lines_in_para);
				removeMarkers(lines_in_para);
			}

			// collect one letter per character, and a neutral placeholder for anything else
			foreach (FOLine line in lines_in_para) {
				if (!line.empty()) {
					foreach (InlineLevelNode word in line) {
						if (word is PCDATA) {
							PCDATA text = (PCDATA) word;
							foreach (Letter letter in text) {
								letter.original_word = word;
								letter.font_size = text.getFontSize();
								types.push_back(letter.bidi_type);
								letters.push_back(letter);
							}
						} else {
							// Non-text inlines such as images take part as one neutral (ON)
							// placeholder with code point 0, so they keep a position in the
							// reordering.
							types.push_back(BidiType.ON);
							Letter placeholder = new Letter(0, BidiType.ON);
							placeholder.original_word = word;
							letters.push_back(placeholder);
						}
					}
				}
				// Records the running letter count after each line. Example: lines of 5 and 3
				// letters give breaks [5, 8], so positions 0 to 4 belong to the first visual line.
				line_breaks.push_back(types.size());
			}
			if (types.empty()) return;

			BidiType[] type_array = types.ToArray();
			Letter[] letter_array = letters.ToArray();
			int[] line_break_array = line_breaks.ToArray();
			if (type_array.Length == 0) return;

			// The bidi algorithm resolves levels over the whole paragraph, then getReordering maps
			// visual positions back to logical letter indices within each line.
			BidiReferenceAlgorithm bidi = new BidiReferenceAlgorithm(type_array, bidi_start_embedding_level);
			bidi.runAlgorithm();
			int[] reordering = bidi.getReordering(line_break_array);
			if (reordering == null || reordering.Length == 0) return;

			ExtendedList<object> new_lines = new ExtendedList<object>();
			InlineLevelNode current_word = null;
			FOLine current_line = new FOLine(rc);
			current_line.setParent(this);
			BidiType[] result_types = bidi.getResultTypes();

			for (int i = 0; i < reordering.Length; i++) {
				// Reaching a recorded break position closes the current line and starts a new one.
				// The final break equals the letter count, so the last line is closed after the
				// loop instead.
				if (arrayContains(line_break_array, i)) {
					current_line.recalcWidthOfEachChild();
					new_lines.push_back(current_line);
					current_line = new FOLine(rc);
					current_line.setParent(this);
					current_word = null;
				}

				Letter letter = letter_array[reordering[i]];
				// Bidi control characters steer the algorithm but are not placed on the output
				// line.
				if (BidiControlCodes.getIsControlCode(letter.code_point)) continue;

				if (letter.code_point < CharacterProcessor.MAX_CHAR_VALUE) {
					// Characters resolved to right-to-left may be swapped for their mirrored form,
					// for example an opening bracket for a closing one.
					letter.code_point = bidi.mirror(result_types, reordering[i], (char) letter.code_point);
				}

				InlineLevelNode word = letter.original_word;
				if (word == null) continue;

				// Placeholders put their original inline back as a whole, and the next text letter
				// starts a new run.
				if (!(word is PCDATA)) {
					current_line.push_back(word);
					current_word = null;
					continue;
				}

				PCDATA text = (PCDATA) word;
				// Each text word is refilled letter by letter in visual order. The first time it
				// appears on a line its characters are cleared, and later letters are appended
				// while it stays the current word.
				if (current_line.contains(text)) {
					// When letters of the word come back after another word has intervened, a
					// clone with reset geometry receives the continuation. The original keeps the
					// leading edges and the clone the trailing ones, so each edge belongs to one
					// piece only.
					if (!text.empty() && (current_word == null || text != current_word)) {
						// the word is already on this line, so continue it in a fresh copy
						PCDATA copy = (PCDATA) text.Clone();
						text.trailing_edges.clear();
						copy.leading_edges.clear();
						copy.makeNewChildrenList();
						copy.allocation_ipd = 0;
						copy.content_ipd = 0;
						copy.space_after = 0;
						copy.space_before = 0;
						copy.start_encroachment = 0;
						copy.end_encroachment = 0;
						copy._cached_after_indent = 0;
						copy._cached_after_indent_is_set = false;
						copy._cached_before_indent = 0;
						copy._cached_before_indent_is_set = false;
						copy.allocation_offset_left_edge = 0;
						copy.allocation_offset_top_edge = 0;
						copy.calcTraits();
						copy.clearchars();
						copy.content_offset_left_edge = 0;
						copy.cumulative_block_progression_dimension = 0;
						copy.end_encroachment = 0;
						copy.inline_raw_space_end = 0;
						copy.inline_raw_space_start = 0;
						copy.padding_left = 0;
						copy.padding_right = 0;
						copy.calculateWidth(rc, null);
						current_line.push_back(copy);
						current_word = copy;
						copy.push_back(letter);
					} else {
						current_word = word;
						text.push_back(letter);
					}
				} else {
					text.clearchars();
					current_line.push_back(text);
					current_word = word;
					text.push_back(letter);
				}
			}
			current_line.recalcWidthOfEachChild();
			new_lines.push_back(current_line);

			// The text indent comes from the first original line and the last-line end indent from
			// the last one, and they are applied to the first and last rebuilt lines.
			FOLine first_line = (FOLine) lines_in_para.first();
			FOLine last_line = (FOLine) lines_in_para.last();
			int text_indent = first_line.getTextIndent();
			int last_line_end_indent = last_line.getBlockLastLineEndIndent();

			if (!ExtendedList<object>.empty(new_lines)) {
				int count = new_lines.size();
				for (int k = 0; k < count; k++) {
					FOLine line = (FOLine) new_lines.getAt(k);
					if (k == 0) {
						line.setTextIndent(text_indent);
						line.RecalcContentIPD();
					}
					if (k + 1 == count) {
						line.setBlockLastLineEndIndent(last_line_end_indent);
					}
					// Rebuilt lines take area fields and colours from the original line at the
					// same index; any extra lines keep their defaults.
					if (k < lines_in_para.size()) {
						line.setAreaFieldsAndColorsFrom((FOLine) lines_in_para[k], false, false);
					}
					line.setParent(this);
					new_formatted_elements.push_back(line);
					if (!rc.Settings.DisableBIDIShaping) {
						shapeOneLine(rc, bidi_start_embedding_level, line);
					}
					// Only the last rebuilt line of the paragraph is aligned as a final line.
					line.deleteTrailingSpaces().ExpandLeadersThenAlignThenPositionWords(rc, this, k + 1 == count);
					// For right-to-left paragraphs, the first line's left offset is reduced by the
					// text indent.
					if (k == 0 && bidi_start_embedding_level == 1 && line.getTextIndent() != 0) {
						line.content_offset_left_edge -= line.getTextIndent();
					}
				}
			}
		}

		/// <summary>
		/// Shapes only the text words the resolver classes as Arabic and not numerals; other
		/// inlines on the line are left as they are.
		/// </summary>
		private void shapeOneLine(RenderingContext rc, int bidi_start_embedding_level, FOLine line)
		{
			if (line == null || line.empty()) return;

			BidiTypeResolver resolver = rc.getBidiTypeResolver();
			int count = line.size();
			for (int i = 0; i < count; i++) {
				InlineLevelNode node = (InlineLevelNode) line.getAt(i);
				if (node is PCDATA) {
					PCDATA word = (PCDATA) node;
					if (word.getIsArabicNotANumeral(resolver)) {
						word.shapeOneWord(rc, bidi_start_embedding_level);
					}
				}
			}
		}

		/// <summary>
		/// A null list allows the split, and a lone line never splits. Fewer elements than
		/// widows+orphans that are all lines also block it. Example: widows=2, orphans=2 and three
		/// lines gives false.
		/// </summary>
		protected override bool getCanBeSplit_WidowsOrphans(RenderingContext rc, GetAreaContext childContext)
		{
			if (m_formatted_elements == null) return true;

			if (m_formatted_elements.size() == 1) {
				ObjectWithAttributes only = (ObjectWithAttributes) m_formatted_elements.first();
				if (only is FOLine) {
					return false;
				}
			}
			if (ExtendedList<IFormattedLineOrBlock>.size(m_formatted_elements) < getWidows() + getOrphans()) {
				int line_count = 0;
				foreach (ObjectWithAttributes o in m_formatted_elements) {
					if (o is FOLine) {
						line_count++;
					}
				}
				if (line_count == ExtendedList<IFormattedLineOrBlock>.size(m_formatted_elements)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Inline children are added to the source tree, and null words are ignored.
		/// </summary>
		public void push_back(InlineLevelNode word)
		{
			if (word != null) {
				_children.push_back(word);
				word.setParent(this);
			}
		}

		/// <summary>
		/// Unlike add, this overload neither filters footnotes nor ignores null.
		/// </summary>
		public void push_back(BlockLevelNode block)
		{
			_children.push_back(block);
			block.setParent(this);
		}

		public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
		{
		   if (_children == null) return null;
		   return _children.first();
		}

		public  int getCountOfChildren()
		{
			return ExtendedList<BlockOrInlineLevelNode>.size(_children);
		}

		public  ObjectWithAttributes getFirstChild()
		{
			if (_children == null || _children.empty())	 return null;
			return _children.first();
		}

		public  int getCountOfVerticalChildren()
		{
			return ExtendedList<BlockOrInlineLevelNode>.size(_children);
		}

		public  ObjectWithAttributes getLastChild()
		{
			if (_children == null || _children.empty()) return null;
			return _children.last();
		}

		public override bool empty()
		{
		   return  ExtendedList<BlockOrInlineLevelNode>.empty(_children);
		}

		/// <summary>
		/// The child list is copied and each child's parent is set to the clone. The clone starts
		/// with an empty formatted list, so it must be laid out again, and it gets its own footnote
		/// list with the same footnote objects.
		/// </summary>
		public override System.Object Clone()
		{
			FOBlock c=(FOBlock) base.Clone();
		  
			if (_children != null) {
				c._children = (ExtendedList<BlockOrInlineLevelNode>) this._children.Clone();
				FormattingHelper.setParentOfAllChildrenInCollection(c, c._children);
			}
			
			c.m_formatted_elements=new ExtendedList <ibex4.interfaces.IFormattedLineOrBlock>();
			
			if (this.m_footnotes != null) {
				c.m_footnotes = new ExtendedList<FOFootnote>();
				c.m_footnotes.add_range(this.m_footnotes);
			}

			return c;
		}

		public void clear()
		{
			if (_children != null) {
				_children.clear();
			}
		}
		
		public void insert_after(BlockOrInlineLevelNode existing, BlockOrInlineLevelNode newone)
		{
			if (_children != null) {
				_children.insert_after(existing, newone);
			}
		}

		public ExtendedList<BlockOrInlineLevelNode> getCopyOfChildList()
		{
			ExtendedList<BlockOrInlineLevelNode> copy = new ExtendedList<BlockOrInlineLevelNode>();
			if (_children != null) {
				copy.add_range(_children);
			}
			return copy;
		}

		public void remove_last()
		{
			if (_children != null && !_children.empty()) {
				_children.remove_last();
			}
		}

		public IFormattedLineOrBlock getLastFormattedElement()
		{
			if (this.m_formatted_elements == null || this.m_formatted_elements.empty())
				return null;
			return (IFormattedLineOrBlock) this.m_formatted_elements.last();
		}
		
		/// <summary>
		/// A line is the last of its paragraph when it is the final element or the next element is
		/// not a line. Example: [L1, L2, B, L3] marks L2 and L3.
		/// </summary>
		public void setLastLineInParagraphFlags()
		{
			if (m_formatted_elements == null) return;
			int index=0;
			int formatted_elements_count=this.m_formatted_elements.size();
			foreach (IFormattedLineOrBlock obj in this.m_formatted_elements) {
				if (obj is FOLine) {
					FOLine cur_line = (FOLine) obj;
					if (index+1>=formatted_elements_count) {
						cur_line.setIsLastLineInPara(true);
					} else {
						Object next_one=
							this.m_formatted_elements.getAt(index+1);
						if (next_one is FOLine) {
							cur_line.setIsLastLineInPara(false);
						} else {
							cur_line.setIsLastLineInPara(true);
						}
					}
				}
				index ++;
			}
		}
		
		public  IFormattedLineOrBlock firstFormattedElement()
		{
			if (m_formatted_elements == null || m_formatted_elements.empty())
				return null;
			return m_formatted_elements.first();
		}
		
		/// <summary>
		/// Throws IndexOutOfRangeException when the list is null or the index is greater than its
		/// size.
		/// </summary>
		public  ObjectWithAttributes getFormattedElementAt(int index)
		{
			if (m_formatted_elements == null
				|| m_formatted_elements.size() < index) {
				throw new IndexOutOfRangeException();
			}
			return (ObjectWithAttributes) m_formatted_elements[index];
		}
		
		/// <summary>
		/// Promotion happens only once the block has been fully loaded and only for its last source
		/// child.
		/// </summary>
		public override bool getShouldBreakAfterOnThisObjectBePromoted(
			ObjectWithAttributes child)
		{
			return getCompletelyLoaded() && _children != null
				&& child == getLastChild();
		}
		
		/// <summary>
		/// Puts saved inline markers back in front of the words they preceded. Each inserted marker
		/// bumps the index, so the loop lands on the same word again and doesn't revisit the
		/// marker.
		/// </summary>
		private void restoreMarkers(
			ExtendedList<object> lines_created, ExtendedList<object> marker_positions)
		{
			if (ExtendedList<object>.empty(lines_created)
				|| ExtendedList<object>.empty(marker_positions)) {
				return;
			}
			// create a searchable map of the linefeeds
			ExtendedMap<object, object> word_to_precedding_markers
				= new ExtendedMap<object, object>();
				
			ExtendedList<object> markers_precedding_leading_line_epmty=
				new ExtendedList<object>();
				
			// Markers with no word are collected separately and are not placed by the per-word
			// loop below.
			foreach (MarkerPosition mp in marker_positions) {
				// markers preceeding empty lines have word==null
				if (mp.word==null) {
					markers_precedding_leading_line_epmty.push_back(mp);
				} else {
					word_to_precedding_markers[mp.word] = mp.precedding_markers;
				}
			}

			// now insert the saved linefeeds into the right lines
			foreach (FOLine line in lines_created) {
				for (int i = 0; i < line.size(); i++) {
					InlineLevelNode icur = (InlineLevelNode) line.getAt(i);
					ExtendedList<object> mp = null;
					if (word_to_precedding_markers.ContainsKey(icur))
						mp = (ExtendedList<object>) word_to_precedding_markers.getObject(icur);
					if (mp != null) {
						foreach (InlineMarker m in mp) {
							// Inline markers need to be invisible, so remove a few
							// properties that might muck things up
							foreach (short its in new short[] {
								45
								,48
								,51
								,54
							}) {
								m.setPropertyToNull (its);
							}
							m.clearBorders();

							line.insertAt(i, m);
							i++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the trailing run of lines in order. Example: [L1, B, L2, L3] gives [L2, L3], and
		/// an empty list when the last element is a block.
		/// </summary>
		public  ExtendedList<object> getLastSetOfLines()
		{
		   ExtendedList<object> ret = new ExtendedList<object>();
		   if (ExtendedList<IFormattedLineOrBlock>.empty(m_formatted_elements))
				return ret;
		   for (int i = m_formatted_elements.size() - 1; i >= 0; i--)
		   {
				object obj = m_formatted_elements.getAt(i);
				if (obj is FOLine)
				{
				 ret.push_front(obj);
				}
				else break;
		   }
		   return ret;
		}

		/// <summary>
		/// Answers only for the final element: it returns the preceding element when current is
		/// last and that element is a line, otherwise null.
		/// </summary>
		public FOLine getLineBefore(FOLine current)
		{
		   if (m_formatted_elements == null || m_formatted_elements.empty())
				return null;
		   int count = m_formatted_elements.size();
		   if (count < 2)
				return null;
		   if (m_formatted_elements.last() == current)
		   {
				Object obj = m_formatted_elements.getAt(count - 2);
				if (obj is FOLine)
				{
					return (FOLine) obj;
				}
		   }
		   return null;

		}
		
		/// <summary>
		/// An empty line with a non-empty place_if_empty_list receives those inlines, taken from a
		/// copy of that list.
		/// </summary>
		public void populateEmptyLines()
		{
		   if (m_formatted_elements == null || m_formatted_elements.empty())
				return;
		   foreach (Object o in m_formatted_elements)
		   {
				if (o is FOLine)
				{
					FOLine line = (FOLine) o;
					if (line.empty()
						 && !ExtendedList<object>.empty(line.place_if_empty_list))
					{
						// download the default inline level children to the empty line
						ExtendedList<object> els=new ExtendedList <object> (line.place_if_empty_list);
						foreach (InlineLevelNode o2 in els) {
							 line.push_back(o2);
						}
					}
				}
		   }
		}

		/// <summary>
		/// Scans the source children from the end, skipping whitespace inlines. It returns true at
		/// the first non-whitespace inline and false as soon as a block-level child is reached.
		/// </summary>
		public bool getEndsWithInlineElementsWhichWillMakeAnInline()
		{
		   if (ExtendedList<BlockOrInlineLevelNode>.empty(this._children))
				return false;
		   for (int i = this._children.size() - 1; i >= 0; i--)
		   {
				BlockOrInlineLevelNode last = (BlockOrInlineLevelNode)
					 this._children.getAt(i);
				if (last is BlockLevelNode)
					 return false;
				if (last is InlineLevelNode)
				{
					InlineLevelNode iln = (InlineLevelNode) last;
					if (! (iln.getIsWhitespace() == true))
					{
						return true;
					}
				}
		   }
		   return false;
		}
	}
}
