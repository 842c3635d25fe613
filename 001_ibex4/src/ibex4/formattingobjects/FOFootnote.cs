using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.regions;
using ibex4.layout;
using ibex4.logging;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    /// <summary>
    /// <para>An fo:footnote formatting object, which represents a footnote.
    /// This is a block, so it is stored in a block.</para>
    /// <para>PATH REL1: Footnotes are handled as anchor, then footnote-body</para>
    /// </summary>
    internal class FOFootnote : BlockWithBlockLevelChildren
        , ITextGoesInParentBlock
        , ibex4.interfaces.SupportsPartialSolutions
    {
        private FOListBlock _closest_ancestor_list_block;


        public int inlineCount = 0;

        ///<summary>
        /// The 1 or 2 int sequence, that will be displayed for the footnote.
        /// This gets passed to anchor, then to body for printing and to try to
        /// match the two.
        ///</summary>
        private int _number;

        private bool _pending;

        private bool m_anchorHasBeenRendered;

        ///<summary>
        /// Indicates whether FOFootnoteAnchor exists.  If not,
        /// do not page-number-citation-last body.
        ///</summary>
        private bool _anchor_exists;

        public FOFootnote(RenderingContext rc, string id)
            :base(rc)
        {
            // The number is taken from the rendering context at construction, keyed by id, so it
            // stays fixed through layout unless setFootnoteNumber replaces it.
            _number = rc.GetNextFootnoteSequence(id);
        }

        public bool getAnchorExists()
        {
            return _anchor_exists;
        }

        ///<remarks>
        /// This is true because of the indication of the anchor itself, but also
        /// true if there is any sort of "citation" out there.  Why? It allows
        /// us to preserve citations on pages where references incur that may
        /// follow later.
        ///</remarks>
        public void setAnchorExists(bool exists)
        {
            // Should be set true when any citation refers to the footnote, not only when an anchor
            // is present; see the remarks above.
            _anchor_exists = exists;
        }

        public void setFootnoteNumber(int number)
        {
            _number = number;
        }

        public FOFootnote setClosestAncestorListBlock(FOListBlock block)
        {
            _closest_ancestor_list_block = block;
            // Returns this so the call can be chained.
            return this;
        }

        public FOListBlock getClosestAncestorListBlock()
        {
            return _closest_ancestor_list_block;
        }

        public void setAnchorHasBeenRendered(bool arg)
        {
            m_anchorHasBeenRendered = arg;
        }

        public bool getAnchorHasBeenRendered()
        {
            return m_anchorHasBeenRendered;
        }

        public void setPendingFromPreviousPageFlag(bool arg)
        {
            _pending = arg;
        }

        public bool getPendingFromPreviousPage()
        {
            return _pending;
        }

        /// <summary>
        /// Returns the formatting-result number of this footnote.
        /// why?  I was worried that anchors appearing and disappearing might
        /// cause sequencial numbers to change.</summary>
        public int getFootnoteNumber()
        {
            return _number;
        }

        public void setBody(FOFootnoteBody f)
        {
            // The body is stored as an ordinary child; getBody finds it again by type, not by
            // position.
            this.add(f);
        }

        public FOFootnoteBody getBody()
        {
            // Returns null when there are no children or none is a FOFootnoteBody; if several
            // bodies exist, the first one wins.
            if (m_children == null)
                return null;
            foreach (object obj in m_children)
            {
                if (obj is FOFootnoteBody)
                {
                    FOFootnoteBody body = (FOFootnoteBody)obj;
                    return body;
                }
            }
            return null;
        }

        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
            // Relative positioning is applied to the footnote itself before its children are
            // expanded and aligned.
            applyAnyRelativePositioning();
            performPostLayoutExpansionAndAlignmentOfChildren(rc);
        }

        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            // Only the first child is reported; with no children the result is null.
            if ( m_children == null )
            {
                return null;
            }
            else
            {
                return m_children.first();
            }
        }

        public override string getDescriptionForErrorMessages()
        {
            return "footnote";
        }

        public override void getPartialSolutionsImpl(RenderingContext rc,
            AreaStack stack, Solution sol, ibex4.utils.GetAreaContext context, int current_column_number)
        {
            
            // Footnote children are laid out vertically through the shared helper, with a
            // footnote-specific adaptor.
            SolutionHelperAdaptor helper_adaptor = new SolutionHelperAdaptor_FOFootnote( this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout( rc, 
                stack, sol, context, helper_adaptor, current_column_number );
        }

        /// <remarks>
        /// right now, it doesn't matter whether we're breaking for "vertical" TBLR
        /// or "horizontal" TBRL.  We can't split footnotes vertically!</remarks>
        /// <seealso cref="FOBlockContainer.split"/>
        /// <seealso cref="FOListBlock.split"/>
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
        {
            // As the remarks say, the same vertical split is used whatever the writing mode.
            SolutionHelperAdaptor helper_adaptor = new SolutionHelperAdaptor_FOFootnote( this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout( rc, 
                stack, region, best, helper_adaptor, regionUnpositionedBlocks, current_column_number );

        }
        
    }
}
