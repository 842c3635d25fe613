/*
 * Represents one formatted line of inline content inside a block, as an ordered list of
 * inline-level children plus line-level layout state: alignment offset, text indent, end indent
 * for the block's last line, deferral flag and baseline positions. Words enter through push_back
 * or push_back_suppressing, which reparent them to the line and carry over the dynamic-content
 * flag. Trimming methods then strip leading and trailing whitespace, lowering allocation_ipd as
 * they go. Layout runs either through spaceoutAndCheckOverflow, which hands the line to a line
 * stacker, or through ExpandLeadersThenAlignThenPositionWords, which picks an alignment, lets the
 * rendering context's Justifier set the offset, places the children left to right from that
 * offset, then inserts activated edge markers beside each word. That order matters, because word
 * positions start from the alignment offset and marker positions are computed from word positions.
 */
using System;

using ibex4.renderer;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.destinations.pdf.writers;
using ibex4.collections;
using ibex4.stackers;
using ibex4.logical;

using ibex4.formattingobjects.inline;

using ibex4.utils;

namespace ibex4.formattingobjects
{
    // Note that the children here aren't nodes in a DOM sense, but objects in our little FO algebra
    internal class FOLine : FONodeWithDynamicContent, System.ICloneable, IPDFWritable, IVisitable, IFormattedLineOrBlock, System.Collections.IEnumerable
    {

        private bool _is_last_line_in_para = false;

        /// <summary>
        /// Set to true each time ExpandLeaderAndSetAlignmentOffset runs, whatever alignment it
        /// picks; getAligned reports it.
        /// </summary>
        private bool m_aligned = false;

        /// <summary>
        /// cached for performance
        /// </summary>
        public int cached_top_offset;

        /// <summary>
        /// Inline position where PositionWords places the first child. The alignment step sets it,
        /// and alignOnSingleCharacterFromRight may lower it, but never below zero.
        /// </summary>
        private int m_alignment_offset = 0;

        private bool m_terminatedByBlockLevelNode = false;

        /// <summary>
        /// Subtracted from content_ipd and added to content_offset_left_edge by RecalcContentIPD,
        /// so it must be set before that method is called.
        /// </summary>
        private int m_text_indent = 0;

        /// <summary>
        /// Taken off the area handed to the Justifier only when the line is aligned as the last
        /// line of its block.
        /// </summary>
        private int m_block_last_line_end_indent = 0;

        private bool _isDeferred;

        /// <summary>
        /// Baseline positions of the line; within this class they are only stored, never read.
        /// </summary>
        public int baseline_dominant_relative_to_line = 0;

        public int baseline_before_edge = 0;  // ie TOP

        public int baseline_text_before_edge = 0;

        public int baseline_after_edge = 0;  // ie BOTTOM

        public int baseline_text_after_edge = 0;

        public int baseline_middle = 0;

        /// <summary>
        /// Holds the line's children as objects, but nearly every method casts the entries to
        /// InlineLevelNode, so each entry is expected to be one. removeAllMarkers replaces the
        /// whole list.
        /// </summary>
        protected ExtendedList<object> m_children = new ExtendedList<object>();

        /// <summary>
        /// Emptied whenever a non-null word is pushed onto the line.
        /// </summary>
        public ExtendedList<object> place_if_empty_list = new ExtendedList<object>();


        public FOLine(RenderingContext rc) : base(rc) { }



        /// <summary>
        /// The clone gets its own list from ExtendedList.Clone, and
        /// setParentOfAllChildrenInCollection then makes the clone the parent of every entry in
        /// that list.
        /// </summary>
        public override object Clone()
        {
            FOLine nn = (FOLine)base.Clone();
            if (null != m_children)
            {
                nn.m_children = (ExtendedList<object>)m_children.Clone();
                FormattingHelper.setParentOfAllChildrenInCollection(nn, nn.m_children);
            }
            return nn;
        }




        /// <summary>
        /// Detect if this line contains any images, i.e. External Graphics
        /// </summary>
        public bool containsAnyImages()
        {
            if (null != m_children)
            {
                // Each child is cast to ObjectWithAttributes; the loop returns at the first
                // FOExternalGraphic it finds.
                foreach (ObjectWithAttributes o in m_children)
                {
                    if (o is FOExternalGraphic)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool getIsLastLineInPara()
        {
            return _is_last_line_in_para;
        }


        public void setIsLastLineInPara(bool is_last)
        {
            _is_last_line_in_para = is_last;
        }

        /// <summary>
        /// A null word is ignored. The first word pushed also gives the line its XML location, for
        /// use in messages.
        /// </summary>
        public void push_back(InlineLevelNode word)
        {
            if (null == word)
            {
                return;
            }
            place_if_empty_list.clear();
            if (m_children.empty())
            {
                setXMLLocation(word.getXMLLocationLine(), word.getXMLLocationPos());
            }
            m_children.push_back(word);

            // The dynamic-content flag is sticky: once any pushed word has set it, later words
            // without dynamic content don't clear it.
            bool save = getHasDynamicContent();
            if (!save)
            {
                setHasDynamicContent(word.getHasDynamicContent());
            }

            // calcTraits runs only for a word that already had a parent, and it runs before the
            // word is reparented to this line.
            if ( null != word.getParent() )
            {
               word.calcTraits();
            }
            word.setParent( this );
        }


        /// <summary>
        /// Returns the available content width, not the sum of the word widths; that sum comes from
        /// GetSumOfWords.
        /// </summary>
        public int getWidthForWords()
        {
            return content_ipd;
        }


        /// <summary>
        /// Picks an alignment token, resolves it to left, right, center or justified, and hands the
        /// area to the matching Justifier method, which expands leaders and sets the offset.
        /// Example: with content_ipd 10000 and an end indent of 2000 on the block's last line, the
        /// Justifier gets an area of 8000.
        /// </summary>
        private void ExpandLeaderAndSetAlignmentOffset(RenderingContext rc, int mps, bool is_last_line_in_block)
        {
            m_aligned = true;
            m_alignment_offset = 0;
            int area = content_ipd;
            if (is_last_line_in_block)
            {
                area -= m_block_last_line_end_indent;
            }

            Justifier justifier = rc.getJustifier();

            string the_align_tok = "left";

            // See http://www.w3.org/TR/XSL11/param.html#text-align-last
            string text_align;

            text_align = getTextAlignConsideringWritingMode();

            // Lines other than the block's last use text-align as it stands; the last line uses
            // text-align-last instead.
            if (!is_last_line_in_block)
            {
                the_align_tok = text_align;
            }
            else
            {
                string text_align_last = getTextAlignLastConsideringWritingMode();

                // "text-align-last" may be used to overrule the "justify" setting of "text-align"
                if ("relative".Equals(text_align_last))
                {
                    if ("justify".Equals(text_align))
                    {
                        the_align_tok = "start";
                    }
                    else
                    {
                        the_align_tok = text_align;
                    }
                }
                else
                {
                    the_align_tok = text_align_last;
                }
            }


            // in case of "start" or "end", resolve in {left,right}
            eHorizontal translated_align = HorizontalAlignment.translate(rc, this, the_align_tok);

            // Left alignment puts the first child at offset 0 in either writing direction. If no
            // branch matches, the offset stays at the 0 set above.
            if (translated_align == eHorizontal.left)
            {
                if (getLeftToRight())
                {
                    setAlignmentOffset(0);
                }
                else
                {
                    setAlignmentOffset(0);
                }
            }
            else if (translated_align == eHorizontal.right)
            {
                justifier.expandLeaderAndSetAlignmentOffset_Right(rc, area, this);
            }
            else if (translated_align == eHorizontal.center)
            {
                justifier.ExpandLeaderAndSetAlignmentOffset_Center(rc, area, this);
            }
            else if (translated_align == eHorizontal.justified)
            {
                justifier.expandLeaderAndSetAlignmentOffset_Justify(rc, area, this);
            }
        }

        public void setAlignmentOffset(int amount)
        {
            m_alignment_offset = amount;
        }

        public bool getHasNoWords()
        {
            return (m_children == null) || m_children.size() == 0;
        }



        /// <summary>
        /// Removes at most one child: the first one, and only if it is a whitespace word break. Its
        /// width comes off allocation_ipd. Returns this so calls can be chained.
        /// </summary>
        public FOLine deleteLeadingSpace()
        {
            if (!empty())
            {
                InlineLevelNode o = (InlineLevelNode)m_children.first();

                if (o is PCDATA_WordBreakBase)
                {
                    if (o.getIsWhitespace())
                    {
                        allocation_ipd -= o.allocation_ipd;
                        m_children.remove_at(0);
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Find the last word and get its fontsize; if there is none, the line's own font size.
        /// </summary>
        public float getFontSizeOfLastWord()
        {
            // Walks backwards from the last child, skipping every child that isn't PCDATA.
            // Example: [PCDATA at 10pt, FOLeader] gives 10. With no PCDATA at all, the line's own
            // FONT_SIZE property is used.
            int i = m_children.size() - 1;
            while (i < m_children.size() && !(i < 0))
            {
                object o = m_children.getAt(i);
                if ((null != o) && (o is PCDATA))
                {
                    PCDATA w = (PCDATA)o;
                    return w.getFontSize();
                }
                i--;
            }
            return get(ePropName.FONT_SIZE).getPts(this);
        }



        /// <summary>
        /// Overwrites allocation_ipd with the sum of each child's freshly computed width, so any
        /// earlier adjustment to the line's total, such as one made by reduce, is replaced.
        /// </summary>
        public int recalculateWidth()
        {
            allocation_ipd = 0;
            foreach (InlineLevelNode word in m_children)
            {
                allocation_ipd += word.recalculateWidth();
            }
            return allocation_ipd;
        }

        /// <summary>
        /// Counts every child, including markers, leaders and graphics, not only words.
        /// </summary>
        public int CountWords()
        {
            if (m_children == null)
            {
                return 0;
            }
            return m_children.Count;
        }

        /// <summary>
        /// Returns null for an empty line. Otherwise the last child must be PCDATA, because it is
        /// cast directly.
        /// </summary>
        public PCDATA getLastWord()
        {
            if ((m_children == null) || (m_children.Count == 0))
            {
                return null;
            }
            return (PCDATA)m_children.last();
        }


        public bool getContainsDeferringWords()
        {
            if (m_children.empty())
            {
                return false;
            }
            for (int i = 0; i < m_children.Count; i++)
            {
                // Returns at the first child that implements IsWordWhichShouldBeDeferred.
                if (m_children[i] is IsWordWhichShouldBeDeferred)
                {
                    return true;
                }
            }
            return false;
        }

        public bool getContainsAnImage()
        {
            if (m_children.empty())
            {
                return false;
            }
            for (int i = 0; i < m_children.Count; i++)
            {
                if (m_children[i] is FOExternalGraphic)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// used by distributeAlignment to help calculate how much to stretch or
        /// compress each space
        /// </summary>
        public int getCountOfWhiteSpaceWords()
        {
            // Only PCDATA children that report whitespace are counted; other inline nodes are
            // ignored.
            int n = 0;
            foreach (object o in m_children)
            {
                PCDATA pc = o as PCDATA;
                if (null != pc && pc.getIsWhitespace())
                {
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// Each whitespace PCDATA shrinks by the same amount. The line's own allocation_ipd is not
        /// changed here.
        /// </summary>
        public void reduceWidthOfEachSpaceWordBy(int amount)
        {
            foreach (object o in m_children)
            {
                PCDATA pc = o as PCDATA;
                if (null != pc && pc.getIsWhitespace())
                {
                    pc.reduceWidthBy(amount);
                }
            }
        }


        /// <summary>
        /// A line is never split, whatever the context.
        /// </summary>
        public bool getCanBeSplit(GetAreaContext context)
        {
            return false;
        }




        /// <summary>
        /// Every leader on the line gets the same start edge: the reference area's cumulative
        /// horizontal offset.
        /// </summary>
        public void setContainingReferenceAreaOffsetForLeaders(ObjectWithAttributes refArea)
        {
            if (!ExtendedList<object>.empty(m_children))
            {
                foreach (InlineLevelNode o in m_children)
                {
                    if (o is FOLeader)
                    {
                        FOLeader leader = (FOLeader)o;
                        leader.setContainingRefAreaStartEdge(refArea.getCumulativeOffsetFromReferenceAreaH(null));
                    }
                }
            }
        }

        /// <summary>
        /// Passes the same adjustment to every FOLeader child; other children are left alone.
        /// </summary>
        public void setDeferrmentAdjustment(int adjustment)
        {
            if (!ExtendedList<object>.empty(m_children))
            {
                foreach (InlineLevelNode o in m_children)
                {
                    if (o is FOLeader)
                    {
                        FOLeader leader = (FOLeader)o;
                        leader.setDeferrmentAdjustment(adjustment);
                    }
                }
            }
        }

        public void performPostLayoutExpansionAndAlignmentOfChildren(RenderingContext rc)
        {

        }

        /// <summary>
        /// Find longest line (for getAutoFormatParameters)
        /// </summary>
        public void getLengthOfLongestLineForTableAutoFormat(MinContent mc)
        {
            // Lines with white-space no-wrap raise minWidth as well as contentWidth.
            bool nowrap = false;
            if ("no-wrap".Equals(get(ePropName.WHITESPACE).getString(this)))
            {
                nowrap = true;
            }

            if (null != m_children && m_children.size() > 0)
            {
                // Example: with mc.contentWidth at 5000 and this line summing to 7000,
                // contentWidth becomes 7000. An empty line leaves mc unchanged.
                int len_this_line = GetSumOfWords();
                mc.contentWidth = (int)Math.Max(mc.contentWidth, len_this_line);
                if (true == nowrap)
                {
                    mc.minWidth = (int)Math.Max(mc.minWidth, len_this_line);
                }
            }
        }

        /// <summary>
        /// All lines share the single LineWriter instance.
        /// </summary>
        public IPDFWriter getWriter()
        {
            return LineWriter.instance();
        }




        /// <summary>
        /// push and pop bracket the visit in every case, so the visitor's stack stays balanced.
        /// Children are visited only if the visitor hasn't finished and asks for inline content.
        /// </summary>
        public override void accept(IVisitor visitor)
        {
            visitor.push(this);
            visitor.visit(this);
            if (!visitor.getFinished())
            {
                if (visitor.getVisitInlineContent())
                {
                    if (null != m_children)
                    {
                        m_children.accept(visitor);
                    }
                }
            }
            visitor.pop();
        }

        public bool getIsDeferred()
        {
            return _isDeferred;
        }

        public void setDeferred(bool defer)
        {
            _isDeferred = defer;
        }

        public FOLine setTextIndent(int indent)
        {
            m_text_indent = indent;
            return this;
        }

        public int getTextIndent()
        {
            return m_text_indent;
        }

        public int getBlockLastLineEndIndent()
        {
            return m_block_last_line_end_indent;
        }

        public void setBlockLastLineEndIndent(int value)
        {
            m_block_last_line_end_indent = value;
        }

        /// <summary>
        /// Stack the words of the line, then expand leaders, align the line and position the words.
        /// </summary>
        public void spaceoutAndCheckOverflow(RenderingContext rc, bool treat_as_last_line)
        {
            // The parent must be an FOBlock, since it is cast directly. The stacker from the
            // factory must stack the line before it expands, aligns and positions.
            FOBlock block = (FOBlock)getParent();
            AbstractLineStacker stacker = LineStackerFactory.make(rc, this);
            stacker.stack(rc, block, this);
            stacker.expandLeadersThenAlignThenPositionWords(rc, block, this, treat_as_last_line);
        }

        public bool getMakesNoMarks()
        {
            // An empty line makes no marks. Each child is cast to BlockOrInlineLevelNode and asked
            // in turn.
            if (ExtendedList<object>.empty(m_children))
            {
                return true;
            }
            foreach (BlockOrInlineLevelNode o in m_children)
            {
                if (o.getMakesMarks())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds space_before and allocation_ipd for each child, leaving out space_after and edges,
        /// which positionWord does count. Example: children with (space_before 0, ipd 3000) and
        /// (500, 2000) give 5500.
        /// </summary>
        public int GetSumOfWords()
        {
            int area = 0;
            foreach (InlineLevelNode pcd in m_children)
            {
                area += pcd.space_before;
                area += pcd.allocation_ipd;
            }
            return area;
        }

        public int getSumOfActiveEdges()
        {
            int value = 0;
            foreach (InlineLevelNode pcd in m_children)
            {
                value += pcd.getSumOfActiveEdges();
            }
            return value;
        }

        public int getSumOfWordsAndIntrusion()
        {
            // Same sum as GetSumOfWords, but it starts from the start and end encroachment.
            int sum = start_encroachment + end_encroachment;
            foreach (InlineLevelNode pcd in m_children)
            {
                sum += pcd.space_before;
                sum += pcd.allocation_ipd;
            }
            return sum;
        }

        /// <summary>
        /// list breaks when it encounters any block-level formatting object
        /// </summary>
        public void setTerminatedByBlockLevelNode(bool term)
        {
            m_terminatedByBlockLevelNode = term;
        }

        /// <summary>
        /// list breaks when it encounters any block-level formatting object
        /// </summary>
        public bool getTerminatedByBlockLevelNode()
        {
            return m_terminatedByBlockLevelNode;
        }



        /// <summary>
        /// True when the last entity is a line break.
        /// </summary>
        public bool getTerminatedByLineFeed()
        {
            // An empty line is never taken as ending in a line break.
            if (empty())
            {
                return false;
            }
            else if (last() is PCDATA_LineBreak)
            {
                return true;
            }
            return false;
        }

        public bool getAligned()
        {
            return m_aligned;
        }

        /// <summary>
        /// Sums the space the line could lose by squeezing single-space word breaks down to 7/9 of
        /// the nominal space width of the given word's font and size. Returns 0 when the word or
        /// its font is missing.
        /// </summary>
        public int getSpaceWeCouldReduceLineBy(RenderingContext rc, InlineLevelNode word)
        {
            int result = 0;

            if (null == word)
            {
                return result;
            }

            ILogicalFont ft = rc.getFont(word.getFontHandle());
            if (null == ft)
            {
                return result;
            }

            int nominal_space_width = ft.getWidthOf(' ', 0, word.getFontSize());
            // Example: a nominal space width of 900 gives a limit of 700. A space 1000 wide then
            // adds 300, and one 650 wide adds nothing.
            int size_with_impingement = (int)((float)nominal_space_width * 7.0F / 9.0F);

            foreach (InlineLevelNode node in m_children)
            {
                if (node is PCDATA_WordBreak)
                {
                    PCDATA_WordBreak wb = (PCDATA_WordBreak)node;
                    // Each word break's width is recalculated before its letter width is read, so
                    // this method also changes the word breaks.
                    wb.recalculateWidth();
                    if (wb.getLetterCount() == 1)
                    {
                        Letter letter = wb.first();
                        if (letter.code_point == ' ')
                        {
                            int width = letter.getWidth();
                            if (width > size_with_impingement)
                            {
                                result += width - size_with_impingement;
                            }
                        }

                    }
                }
            }
            return result;
        }


        /// <summary>
        /// make sure to call getSpaceWeCouldReduceLineBy first to check whether
        /// this could work
        /// </summary>
        public void reduce(int reduction)
        {
            // An empty line, or one with no word break holding a single space, is left unchanged,
            // which also avoids dividing by zero below.
            if (empty())
            {
                return;
            }

            ExtendedList<object> word_breaks = m_children.subset(new SelectorWordBreaksContainingOneSpace());

            if (ExtendedList<object>.empty(word_breaks))
            {
                return;
            }

            // Integer division gives each break an equal share. Example: 1000 over 4 breaks is 250
            // each; 10 over 3 is 3 each.
            int div = reduction / word_breaks.size();

            foreach (PCDATA_WordBreak word in word_breaks)
            {
                // Each break's allocation and content widths shrink by the share, and the share is
                // also taken off its first letter's compression.
                word.allocation_ipd -= div;
                word.content_ipd -= div;
                if (!word.empty())
                {
                    Letter letter = (Letter)word.first();
                    letter.compression -= div;
                }
            }

            // The line's allocation shrinks by the full requested reduction.
            allocation_ipd -= reduction;
        }

        public override string getDescriptionForErrorMessages()
        {
            return "line";
        }

        /// <summary>
        /// Overrides FONode.getCanContainInlineLevelChildren to allow line to contain inline content
        /// </summary>
        public override bool getCanContainInlineLevelChildren()
        {
            return true;
        }


        public bool emptyOrOnlyContainsInlineStartOrContinuationMarkers()
        {
            // Only checks whether the line has no children; a line that holds only markers returns
            // false.
            return ExtendedList<object>.empty(m_children);
        }

        public bool getRequiresBidiOrShaping()
        {
            if (empty())
            {
                return false;
            }
            // Returns true as soon as any child needs bidi processing or shaping.
            foreach (InlineLevelNode o in m_children)
            {
                if (o.getRequiresBidiOrShaping())
                {
                    return true;
                }
            }
            return false;
        }

        public bool getContainsOnlyLineFeedsOrEmpty()
        {
            // An empty line counts as holding only line feeds; any child that isn't a
            // PCDATA_LineBreak returns false.
            if (empty())
            {
                return true;
            }
            foreach (InlineLevelNode o in this)
            {
                if (o is PCDATA_LineBreak)
                {
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public void ExpandLeadersThenAlignThenPositionWords(RenderingContext rc, FOBlock containing_block, bool treat_as_last_line)
        {
            // Order matters: the alignment offset must exist before PositionWords uses it, and
            // words must be positioned before promoteEdges places edge markers next to them.
            ExpandLeaderAndSetAlignmentOffset(rc, content_ipd, treat_as_last_line);
            PositionWords();
            promoteEdges();
        }

        public void PositionWords()
        {
            // The running inline position starts at the alignment offset; each child gets the next
            // value from positionWord.
            int cd = m_alignment_offset;
            foreach (InlineLevelNode w in this)
            {
                int oldx = w.allocation_offset_left_edge;
                int oldy = w.allocation_offset_top_edge;

                cd = positionWord(w, cd);

                // The child is given its previous left and top offsets after it has been moved.
                w.OnRepositioned(oldx, oldy);
            }
        }

        protected int positionWord(InlineLevelNode word, int cumulative_inline_dimension)
        {
            // Example: with cumulative 1000, space_before 200, leading edges 100, ipd 3000,
            // space_after 0 and trailing edges 50, the word's left edge is 1300 and the method
            // returns 4350.
            int leading_edge = word.getSumOfLeadingEdges();
            int trailing_edge = word.getSumOfTrailingEdges();
            word.allocation_offset_left_edge = cumulative_inline_dimension + word.space_before + leading_edge;
            cumulative_inline_dimension += word.space_before + word.allocation_ipd + word.space_after + leading_edge + trailing_edge;

            // Words whose height comes from the font size take the line's block-progression
            // dimension, for both allocation and content.
            if (word.getHeightSource() == HeightSource.FontSize)
            {
                word.allocation_block_progression_dimension =
                    word.content_block_progression_dimension = allocation_block_progression_dimension;
            }
            return cumulative_inline_dimension;
        }

        public bool getLeftToRight()
        {
            // Only a specified writing mode of exactly "lr-tb" counts as left-to-right; any other
            // value gives false.
            string writing_mode = get(ePropName.WRITING_MODE).getSpecifiedWithUnits();
            if ("lr-tb".Equals(writing_mode))
            {
                return true;
            }
            return false;
        }

        public FOLine deleteTrailingSpacesInsideLastEndOfInlineMarker_works()
        {
            // Acts only when the line ends with an InlineEndMarker. It walks back from the child
            // just before the marker, removing whitespace word breaks and subtracting their
            // widths. It stops at the first other child and never looks at index 0.
            if (ExtendedList<object>.size(m_children) < 2)
            {
                return this;
            }

            InlineLevelNode w = (InlineLevelNode)m_children.last();

            if (w is InlineEndMarker)
            {
                int i = m_children.size() - 2;
                while (i > 0)
                {
                    InlineLevelNode wi = (InlineLevelNode)m_children.getAt(i);
                    if (wi is PCDATA_WordBreakBase)
                    {
                        if (wi.getIsWhitespace())
                        {
                            allocation_ipd -= wi.allocation_ipd;
                            m_children.remove_at(i);
                            i--;
                            continue;
                        }
                    }
                    break;
                }
            }
            return this;
        }

        public FOLine deleteTrailingSpacesInsideLastEndOfInlineMarker()
        {
            if (ExtendedList<object>.size(m_children) < 2)
            {
                return this;
            }

            // Walks back from the last child, stepping over InlineEndMarkers that have no borders
            // and removing whitespace children of any type. It stops at a bordered end marker or
            // at non-whitespace content. Index 0 is never removed.
            int i = m_children.size() - 1;

            while (i > 0 && i < m_children.size())
            {
                InlineLevelNode o = (InlineLevelNode)m_children.getAt(i);
                if (o is InlineEndMarker)
                {
                    if (!o.getHasAnyBorders())
                    {
                        i--;
                        continue;
                    }
                    break;
                }
                if (o.getIsWhitespace())
                {
                    m_children.remove_at(i);
                    i--;
                    continue;
                }
                break;
            }
            return this;
        }



        public FOLine deleteTrailingSpaces()
        {
            // Keeps removing trailing whitespace word breaks and subtracting their widths. Each
            // removed break's activated trailing edges are moved to the new last child, so those
            // edges still get markers. Example: [word, space carrying edge E] becomes [word
            // carrying E].
            while (!ExtendedList<object>.empty(m_children))
            {
                InlineLevelNode o = (InlineLevelNode)m_children.last();

                if (o is PCDATA_WordBreakBase && o.getIsWhitespace())
                {
                    allocation_ipd -= o.allocation_ipd;
                    m_children.remove_last();
                    if (!m_children.empty())
                    {
                        InlineLevelNode o2 = (InlineLevelNode)m_children.last();
                        foreach (Edge edge in o.trailing_edges)
                        {
                            if (edge.activated)
                            {
                                o2.addTrailingEdge(edge);
                            }
                        }
                    }
                }
                else
                {
                    break;
                }
            }
            return this;
        }

        /// <summary>
        /// Returns the width between the line's right end and the right edge of the last occurrence
        /// of code_point. Non-PCDATA children add their allocation_ipd. Example: for "12.50" with
        /// digits 500 wide, '.' gives 1000. A missing character gives 0, the same as a character in
        /// last position.
        /// </summary>
        public int getXOffsetOfLastCharFromRight(int code_point)
        {
            if (ExtendedList<object>.empty(m_children))
            {
                return 0;
            }
            int n = 0;
            foreach (InlineLevelNode o in m_children.reversed())
            {
                if (o is PCDATA)
                {
                    PCDATA pc = (PCDATA)o;
                    foreach (Letter l in pc.reversed())
                    {
                        if (l.code_point == code_point)
                        {
                            return n;
                        }
                        n += l.getWidth();
                    }
                }
                else
                {
                    n += o.allocation_ipd;
                }
            }
            return 0;
        }


        /// <summary>
        /// Total width of all letters plus the allocation_ipd of every other child; space_before is
        /// not included.
        /// </summary>
        public int getXOffsetOfEnd()
        {
            if (ExtendedList<object>.empty(m_children))
            {
                return 0;
            }
            int n = 0;
            foreach (InlineLevelNode o in m_children.reversed())
            {
                if (o is PCDATA)
                {
                    PCDATA pc = (PCDATA)o;
                    foreach (Letter l in pc.reversed())
                    {
                        n += l.getWidth();
                    }
                }
                else
                {
                    n += o.allocation_ipd;
                }
            }
            return n;
        }

        /// <summary>
        /// Shifts the line left so that its align character sits max_offset_from_right from the
        /// right. It only shifts when the offset stays at zero or above, and it repositions the
        /// words after each shift. A line whose offset is already greater than the maximum is left
        /// alone.
        /// </summary>
        public void alignOnSingleCharacterFromRight(RenderingContext rc, FOBlock containing_block, char align_char, int max_offset_from_right)
        {
            int my_offset = getXOffsetOfLastCharFromRight(align_char);
            if (my_offset == max_offset_from_right)
            {
                return;
            }
            if (my_offset == 0)
            {
                // When the character is absent or last, it is treated as an imaginary character
                // appended after the end, sized in the last word's font and size.
                int width_of_align_char = 0;
                if (!empty())
                {
                    InlineLevelNode last_word = last();
                    if (null != last_word)
                    {
                        ILogicalFont fd = rc.getFont(last_word.getFontHandle());
                        if (null != fd)
                        {
                            width_of_align_char += fd.getWidthOf(align_char, 0, last_word.getFontSize());
                        }
                    }
                }
                my_offset = -width_of_align_char;
                // Example: with an align character 300 wide and a maximum of 1000, my_offset is
                // -300 and delta is 1300; an alignment offset of 2000 becomes 700.
                int delta = max_offset_from_right - my_offset;

                if (m_alignment_offset - delta >= 0)
                {
                    m_alignment_offset -= delta;
                    PositionWords();
                }
            }
            else if (my_offset < max_offset_from_right)
            {
                // Example: with my_offset 400 and a maximum of 1000, delta is 600, so an alignment
                // offset of 2000 becomes 1400.
                int delta = max_offset_from_right - my_offset;
                if (m_alignment_offset - delta >= 0)
                {
                    m_alignment_offset -= delta;
                    PositionWords();
                }
            }
        }

        /// <summary>
        /// An index at or beyond the end appends the node. The inserted node's parent is not
        /// changed here.
        /// </summary>
        public void insertAt(int index, InlineLevelNode word)
        {
            if (index < m_children.size())
            {
                m_children.Insert(index, word);
            }
            else
            {
                m_children.push_back(word);
            }
        }

        public int size()
        {
            if ( m_children == null ) return 0; else return m_children.Count;
        }

        public InlineLevelNode first()
        {
            if (ExtendedList<object>.empty(m_children))
            {
                return null;
            }
            return (InlineLevelNode)m_children.first();
        }


        public InlineLevelNode last()
        {
            if (ExtendedList<object>.empty(m_children))
            {
                return null;
            }
            return (InlineLevelNode)m_children.last();
        }

        public override bool empty()
        {
            return ExtendedList<object>.empty(m_children);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            if ( m_children == null )
            {
               return new ExtendedList<object>().GetEnumerator();
            }
            return m_children.GetEnumerator();
        }

        public object getAt(int index)
        {
            // Throws for a null list or an index at or past the end; a negative index passes this
            // check and goes on to ExtendedList.getAt.
            if (m_children == null || !(index < m_children.size()))
            {
                throw new System.IndexOutOfRangeException();
            }
            return m_children.getAt(index);
        }

        public void truncate(int size)
        {
            if (m_children != null)
            {
                m_children.truncate(size);
            }
        }

        public ExtendedList<object> getLeaders()
        {
            ExtendedList<object> leaders = new ExtendedList<object>();
            if (m_children != null)
            {
                foreach (InlineLevelNode object_with_attribute in m_children)
                {
                    if (object_with_attribute is FOLeader)
                    {
                        leaders.push_back(object_with_attribute);
                    }
                }
            }
            return leaders;
        }

        /// <summary>
        /// used for displaying floating inlines
        /// </summary>
        public ExtendedList<object> getInlineContainers()
        {
            ExtendedList<object> inline_content = new ExtendedList<object>();
            if (m_children != null)
            {
                foreach (InlineLevelNode object_with_attribute in m_children)
                {
                    if (object_with_attribute is FOInlineContainer)
                    {
                        inline_content.push_back(object_with_attribute);
                    }
                }
            }
            return inline_content;
        }

        public void trimBasedOnAlignment(RenderingContext rc)
        {
            // Uses text-align only, never text-align-last. The Justifier trims the line for the
            // resolved alignment, and left alignment first resets the offset to 0.
            Justifier justifier = rc.getJustifier();

            string text_align;

            text_align = getTextAlignConsideringWritingMode();

            // in case of "start" or "end", resolve in {left,right}
            eHorizontal translated_align = HorizontalAlignment.translate(rc, this, text_align);

            if (translated_align == eHorizontal.left)
            {
                if (getLeftToRight())
                {
                    setAlignmentOffset(0);
                }
                else
                {
                    setAlignmentOffset(0);
                }
                justifier.trimBasedOnAlignment_Left(rc, this);
            }
            else if (translated_align == eHorizontal.right)
            {
                justifier.trimBasedOnAlignment_Right(rc, this);
            }
            else if (translated_align == eHorizontal.center)
            {
                justifier.trimBasedOnAlignment_Center(rc, this);
            }
            else if (translated_align == eHorizontal.justified)
            {
                justifier.trimBasedOnAlignment_Justify(rc, this);
            }

        }

        /// <summary>
        /// Room between the right edge of the last child and the end of the line's allocation,
        /// which only makes sense after positioning. Example: allocation 10000 with the last child
        /// at left 6000 and ipd 3000 gives 1000.
        /// </summary>
        public int getOffsetFromLastElementToEndOfLine()
        {
            if (empty())
            {
                return 0;
            }
            InlineLevelNode last_node = last();

            if (null == last_node)
            {
                return 0;
            }

            return allocation_ipd - last_node.allocation_offset_left_edge - last_node.allocation_ipd;
        }

        public bool contains(InlineLevelNode node)
        {
            if (empty())
            {
                return false;
            }

            return m_children.contains(node);
        }

        public void replace(InlineLevelNode existing, InlineLevelNode replacement)
        {
            if (empty())
            {
                return;
            }
            // An index outside the list leaves the line unchanged; otherwise the entry at the
            // found position is overwritten.
            int i = m_children.find(existing);
            if ((i >= 0) && (i < m_children.size()))
            {
                m_children.setAt(i, replacement);
            }
        }

        public void recalcWidthOfEachChild()
        {
            if (!empty())
            {
                foreach (InlineLevelNode iln in this)
                {
                    iln.recalculateWidth();
                }
            }
        }

        public void removeAllMarkers(ExtendedList<object> marker_positions)
        {
            // Removes every InlineMarker and records, for each remaining child, the markers just
            // before it. Example: [M1, A, M2, M3, B, M4] leaves [A, B] and records (A,[M1]),
            // (B,[M2,M3]) and (null,[M4]).
            if (empty())
            {
                return;
            }

            ExtendedList<object> inline_content_without_markers = new ExtendedList<object>();
            ExtendedList<object> preceding_markers = new ExtendedList<object>();

            for (int i = 0; i < m_children.size(); i++)
            {
                InlineLevelNode o = (InlineLevelNode)m_children.getAt(i);
                if (o is InlineMarker)
                {
                    preceding_markers.push_back(o);
                }
                else
                {
                    inline_content_without_markers.push_back(o);
                    if (!ExtendedList<object>.empty(preceding_markers))
                    {
                        MarkerPosition p = new MarkerPosition();
                        p.word = o;
                        // preceding_markers is cleared and reused, so each record gets its own
                        // copy; the final record below can take the list itself because the list
                        // isn't used again.
                        p.precedding_markers = new ExtendedList<object>(preceding_markers);
                        marker_positions.push_back(p);
                        preceding_markers.clear();
                    }
                }
            }

            if (!ExtendedList<object>.empty(preceding_markers))
            {
                MarkerPosition p = new MarkerPosition();
                p.word = null;
                p.precedding_markers = preceding_markers;
                marker_positions.push_back(p);
            }

            m_children = inline_content_without_markers;
        }


        /// <summary>
        /// promote the edges of all words on the line
        /// </summary>
        public void promoteEdges()
        {
            if (empty())
            {
                return;
            }
            // For each word, the start_marker of every activated leading edge is inserted before
            // it and that of every trailing edge after it. index is moved past each insertion, so
            // the new markers are not processed as words.
            int index = 0;
            while (index < m_children.size())
            {
                InlineLevelNode w = (InlineLevelNode)m_children.getAt(index);
                int offset_sum = 0;
                foreach (Edge e in w.leading_edges.reversed())
                {
                    if (e.activated)
                    {
                        e.start_marker.allocation_block_progression_dimension = w.allocation_block_progression_dimension;
                        // Leading markers are laid out leftward from the word. Example: word left
                        // 5000 with edges E1 (ipd 300) and E2 (ipd 200), walked in reverse, puts
                        // E2 at 4800 and E1 at 4500.
                        e.start_marker.allocation_offset_left_edge = w.allocation_offset_left_edge
                                - e.start_marker.allocation_ipd - offset_sum;
                        insertAt(index, e.start_marker);
                        offset_sum += e.start_marker.allocation_ipd;
                        index++;
                    }
                }
                offset_sum = 0;
                foreach (Edge e in w.trailing_edges.reversed())
                {
                    if (e.activated)
                    {
                        // Trailing markers are laid out rightward from the word's right edge, each
                        // shifted by the widths of the markers already placed.
                        e.start_marker.allocation_offset_left_edge = w.allocation_offset_left_edge + w.allocation_ipd + offset_sum;
                        insertAt(index + 1, e.start_marker);
                        offset_sum += e.start_marker.allocation_ipd;
                        index++;
                    }
                }
                index++;
            }
        }

        public bool getContainsActivatedLeadingInline(FOInline inline)
        {
            if (ExtendedList<object>.empty(m_children))
            {
                return false;
            }
            foreach (InlineLevelNode object_with_attributes in m_children)
            {
                if (object_with_attributes.getContainsActivatedLeadingInline(inline))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// push word and deactivate any of the trailing edges of this word which
        /// are also trailing edges of the previous word
        /// </summary>
        /// <param name="word"> </param>
        public void push_back_suppressing(FOBlock block, InlineLevelNode word)
        {
            if (null == word)
            {
                return;
            }

            // The previous word drops the trailing edges it shares with the new one. On an empty
            // line that word is the last one on the block's preceding line, so block must not be
            // null then; the flag passed is true only in that case.
            if (!m_children.empty())
            {
                InlineLevelNode o1 = (InlineLevelNode)m_children.last();
                o1.deactivateTheseTrailingEdges(word.trailing_edges, false);
            }
            else
            {
                FOLine o2 = block.getLineBefore(this);
                if (null != o2 && !o2.empty())
                {
                    InlineLevelNode o3 = (InlineLevelNode)o2.last();
                    o3.deactivateTheseTrailingEdges(word.trailing_edges, true);
                }
            }
            push_back(word);
        }

        public void removeInactiveEdges()
        {
            if (empty())
            {
                return;
            }
            foreach (InlineLevelNode o in m_children)
            {
                o.removeInactiveEdges();
            }
        }

        public void removeMarkers()
        {
            if (empty())
            {
                return;
            }
            int i = 0;
            // index only advances when nothing was removed, so runs of adjacent markers are all
            // removed.
            while (i < m_children.size())
            {
                object o = m_children.getAt(i);
                if (o is InlineMarker)
                {
                    m_children.remove_at(i);
                }
                else
                {
                    i++;
                }
            }
        }

        public int GetSpaceOnLine()
        {
            // Negative when the words overflow. Example: content 10000 with words summing to 10500
            // gives -500.
            return content_ipd - GetSumOfWords();
        }

        public void RecalcContentIPD()
        {
            // Example: allocation 20000, indent 1000, padding 500 on each side and start
            // encroachment 2000 give content_ipd 16000 and a left content offset of 3500.
            content_ipd = allocation_ipd - m_text_indent - getPaddingStart() - getPaddingEnd() - start_encroachment - end_encroachment;
            content_offset_left_edge = m_text_indent + getPaddingStart() + start_encroachment;
        }

    }
}
