/*
 * Holds the state shared by every node placed on a line: font size and handle, vertical metrics,
 * space and precedence values, and lists of Edge objects that tie the node to the start and end
 * markers of enclosing FOInline elements. Only activated edges count: their start-marker widths
 * are summed into the node's extra width, and later passes switch edges off and drop the inactive
 * ones. When a node is moved under an FOLine, setParent first copies the values it inherited from
 * its old inline ancestors. Most virtual members supply neutral defaults for subclasses to
 * override.
 */
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.constants;
using ibex4.logical;
using ibex4.collections;

namespace ibex4.formattingobjects.inline
{
    internal abstract class InlineLevelNode : FONodeWithDynamicContent, AnObjectWithBorders
    {
        public int num_times_formatted = 0;
        public bool suppressed = false;
        public int sequence_number_ignoring_inline_markers;
        bool _first_child_we_are = false;
        bool _inline_is_split_by_block = false;

        public int inline_raw_space_start;
        public int inline_raw_space_end;
        public bool inline_retain_space_start;
        public bool inline_retain_space_end;
        public int inline_precedence_left;
        public bool inline_precedence_left_is_forced;

        public int textarea_precedence_right;
        public bool textarea_precedence_right_is_forced;

        private bool _pending = false;
        public int ascender;
        public int baseline_shift;
        public int descender;
        public int half_leading;

        /// <summary>
        /// Both lists are typed as object, but every loop below casts each element to Edge, so only
        /// Edge instances may be added.
        /// </summary>
        public ExtendedList<object> leading_edges = new(); // <Edge>
        public ExtendedList<object> trailing_edges = new(); //<Edge>
        public int above_baseline = 0;
        public int below_baseline = 0;
        /// <summary>
        /// Starts true for every node.
        /// </summary>
        public bool baselineShiftIncreasesLineHeight = true;

        public abstract void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine);

        float _fontsSize;
        int m_fontHandle;

        public InlineLevelNode(RenderingContext rc) : base(rc)
        {
        }

        public virtual int getLetterCount() { return 0; }
        public virtual bool getHasAnyLetters() { return false; }

        public float getFontSize()
        {
            return _fontsSize;
        }

        public InlineLevelNode setFontSize(float size)
        {
            _fontsSize = size;
            return this;
        }

        public InlineLevelNode setFontHandle(int font_handle)
        {
            m_fontHandle = font_handle;
            return this;
        }

        public int getFontHandle() { return m_fontHandle; }
        public virtual bool getNeedsBidi(RenderingContext rc) { return false; }
        /// <summary>
        /// By default the node adds one bidi entry, type ON with character code 32 (a space), so it
        /// takes up a single position in the bidi input.
        /// </summary>
        public virtual void appendBidiTypes(RenderingContext rc, ExtendedList<BidiType> types, ExtendedList<int> chars) {
            types.push_back(BidiType.ON);
            chars.push_back(32);
        }

        public override object Clone()
        {
            FormattingObject retval = (FormattingObject)base.Clone();
            return retval;
        }

        public virtual bool getIsWhitespace() { return false; }
        public virtual bool getTryAndForceOntoLine() { return false; }

        /// <summary>
        /// Maps the alignment-baseline property string to a Baseline value. Any value not listed
        /// here, including an unrecognised one, falls back to Dominant.
        /// </summary>
        public Baseline getAlignmentBaseline()
        {
            string alignment_baseline = @get(Ids.ALIGNMENT_BASELINE).getString(this);
            if ("before-edge".Equals(alignment_baseline))
            {
                return Baseline.BeforeEdge;
            }
            else if ("text-before-edge".Equals(alignment_baseline))
            {
                return Baseline.TextBeforeEdge;
            }
            else if ("after-edge".Equals(alignment_baseline))
            {
                return Baseline.AfterEdge;
            }
            else if ("text-after-edge".Equals(alignment_baseline))
            {
                return Baseline.TextAfterEdge;
            }
            else if ("middle".Equals(alignment_baseline))
            {
                return Baseline.Middle;
            }
            else return Baseline.Dominant;
        }

        public virtual HeightSource getHeightSource() { return HeightSource.FontSize; }

        public virtual int recalculateBlockProgressionDimension()
        {
            // By default the node's block-progression size is its font-size in mps, stored before
            // it is returned.
            allocation_block_progression_dimension = @get(Ids.FONT_SIZE).getMps(this);
            return allocation_block_progression_dimension;
        }

        public bool getPending() { return _pending; }
        public void setPending(bool pending) { _pending = pending; }

        public virtual int recalculateWidth()
        {
            return allocation_ipd;
        }

        public virtual int expandFirstCharBy(int increase)
        {
            return 0;
        }

        public virtual int increaseWidthOfEachCharExceptFirst(int increase)
        {
            return 0;
        }

        public virtual bool addAssociatedFloatToContainingNRA(AreaStack stack)
        {
            return false;
        }

        public virtual void OnRepositioned(int old_allocation_offset_start_edge, int old_allocation_offset_before_edge)
        {
        }

        public virtual int getContentWidthEstimate() { return 0; }
        public virtual bool getRequiresBidiOrShaping() { return false; }
        
        public override ObjectWithAttributes setParent(ObjectWithAttributes new_parent)
        {
            // Inherited values are copied only when a node moves onto an FOLine from a parent that
            // is not itself an FOLine, such as an inline wrapper.
            if (new_parent is FOLine)
            {
                ObjectWithAttributes old_p = getParent();
                if (old_p != null)
                {
                    if (!(old_p is FOLine))
                    {
                        ExtendedList<object> list = new();
                        // The walk collects the chain from the current parent upward and stops
                        // before the first BlockLevelNode. For example, for inline A inside inline
                        // B inside a block, the list is A then B.
                        for (ObjectWithAttributes o = getParent(); o != null; o = o.getParent())
                        {
                            if (o is BlockLevelNode)
                            {
                                break;
                            }

                            list.push_back(o);
                        }

                        // This must run before base.setParent, because afterwards getParent
                        // returns the line and the old ancestors can no longer be reached.
                        copyInheritedObjectsFrom(list);
                        copyOneLevelAboveFrom(getParent());
                    }
                }
            }
            return base.setParent(new_parent);
        }

        public virtual bool getRenderEvenIfEmpty()
        {
            // A node with an ID property is rendered even when it has no content.
            if (GetHasProperty(Ids.ID))
            {
                return true;
            }
            return false;
        }

        public virtual void truncateToLength(int max_length) { }

        public InlineLevelNode setInlineSplitByBlock(bool arg)
        {
            _inline_is_split_by_block = arg;
            return this;
        }

        public bool getSplitByBlock() { return _inline_is_split_by_block; }

        public bool getFirstChildWeAre() { return _first_child_we_are; }

        public void setFirstChildWeAre(bool value)
        {
            _first_child_we_are = value;
        }

        public void getOwnBackgroundFromNested()
        {
            // Nothing happens when there are no prevailing inlines or when the node already has
            // its own background colour.
            if (m_prevailingInlines == null) return;
            if (GetHasProperty(Ids.BACKGROUND_COLOR)) return;
            // The prevailing inlines are scanned in reverse, and the first one found with a
            // background colour supplies it. Background traits are then recalculated from the
            // newly set colour.
            foreach (FOInline fo_inline in m_prevailingInlines.reversed())
            {
                if (fo_inline.GetHasProperty(Ids.BACKGROUND_COLOR))
                {
                    this.setAttribute(Ids.BACKGROUND_COLOR, fo_inline.@get(Ids.BACKGROUND_COLOR).getColor(fo_inline));
                    calcBackgroundTraits();
                    break;
                }
            }
        }

        public virtual bool getNaturalLanguageBreaksKeepWithNext()
        {
            return true;
        }

        public virtual bool getNaturalLanguageBreaksKeepWithPrev()
        {
            return true;
        }

        public Edge addLeadingEdge(FOInline inline, InlineStartMarker ism)
        {
            // The edge is stored in the node's list and also returned, so the caller can keep it
            // and later append the same edge elsewhere with addTrailingEdge.
            Edge edge = new(inline, ism);
            leading_edges.push_back(edge);
            return edge;
        }

        public Edge addTrailingEdge(FOInline inline, InlineEndMarker ism)
        {
            Edge edge = new(inline, ism);
            trailing_edges.push_back(edge);
            return edge;
        }

        public void addTrailingEdge(Edge edge)
        {
            trailing_edges.push_back(edge);
        }

        public ExtendedList<object> getLeadingEdges()
        {
            // The caller receives a new list object built from the node's current edges.
            return new ExtendedList<object>(leading_edges);
        }

        public ExtendedList<object> getTrailingEdges()
        {
            return new ExtendedList<object>(trailing_edges);
        }

        public bool getContainsActivatedLeadingInline(FOInline inline)
        {
            // Edges that are not activated are ignored, so a deactivated edge for the same inline
            // gives false.
            foreach (Edge edge in leading_edges)
            {
                if (edge.activated)
                {
                    if (edge.inline == inline)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sum of the widths of activated leading and trailing edges.
        /// </summary>
        public int getSumOfActiveEdges() { return getSumOfLeadingEdges() + getSumOfTrailingEdges(); }

        private int getSumOf(ExtendedList<object> edges)
        {
            int retval = 0;
            // Only activated edges count, and each adds its start marker's allocation_ipd. For
            // example, active edges of 300 and 200 plus an inactive one of 500 give 500.
            foreach (Edge edge in edges)
            {
                if (edge.activated)
                {
                    retval += edge.start_marker.allocation_ipd;
                }
            }
            return retval;
        }

        public int getSumOfLeadingEdges()
        {
            return getSumOf(leading_edges);
        }

        public int getSumOfTrailingEdges()
        {
            return getSumOf(trailing_edges);
        }

        public void deactivateTrailingEdge(FOInline inline)
        {
            // Switches off only the first activated trailing edge for the given inline; any later
            // matches stay active.
            foreach (Edge edge in trailing_edges)
            {
                if (edge.activated)
                {
                    if (edge.inline == inline)
                    {
                        edge.activated = false;
                        break;
                    }
                }
            }
        }

        public void deactivateTheseTrailingEdges(ExtendedList<object> in_trailing_edges, bool last_word_on_line)
        {
            // Nothing to switch off when the node has no trailing edges.
            if (trailing_edges.empty()) return;
            foreach (Edge edge1 in in_trailing_edges)
            {
                // Incoming edges without an inline are skipped.
                if (edge1.inline != null)
                {
                    // Every activated trailing edge that refers to the same inline as an incoming
                    // edge is switched off, not just the first.
                    foreach (Edge edge2 in trailing_edges)
                    {
                        if (edge2.activated)
                        {
                            if (edge1.inline == edge2.inline)
                            {
                                if (false == last_word_on_line)
                                {
                                    edge2.activated = false;
                                }
                                else
                                {
                                    // On the last word of a line, an edge stays active when its
                                    // inline keeps its end border on a split.
                                    if (false == edge2.inline.getRetainEndBorderOnSplit())
                                    {
                                        edge2.activated = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public ExtendedList<object> removeInactiveEdges(ExtendedList<object> edges)
        {
            // An empty input is returned as the same list; otherwise a new list holds only the
            // activated edges, in their original order.
            if (edges.empty()) return edges;
            ExtendedList<object> l = new();
            foreach (Edge edge in edges)
            {
                if (edge.activated)
                {
                    l.push_back(edge);
                }
            }
            return l;
        }

        public void removeInactiveEdges()
        {
            // Both lists are replaced, so any reference obtained earlier still points to the old
            // lists.
            leading_edges = removeInactiveEdges(leading_edges);
            trailing_edges = removeInactiveEdges(trailing_edges);
        }


    }
}
