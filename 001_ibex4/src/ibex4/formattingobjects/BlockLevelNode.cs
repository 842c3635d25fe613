/*
 * Abstract base for block-level formatting nodes. It decides whether a block can break across a
 * page or column, collects partial layout solutions for it, and splits it. getCanBeSplit and
 * getPartialSolutions share the same opening steps: reject the block when its space-before, or its
 * block-direction borders and padding, exceed the remaining space away from the top of a page;
 * then build a child context with less space; then apply keep-together. Subclasses supply the
 * child lists, header and trailer sizes, getPartialSolutionsImpl and splitImpl. Other helpers
 * derive inline widths, apply relative positioning once and stretch a block to a row height.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.hyperobjects;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.xml;
using System;
using System.Collections;

namespace ibex4.formattingobjects
{
    abstract class BlockLevelNode : BlockOrInlineLevelNode
        , AnObjectWithBorders
        , AnObjectWhichCanBeSplit
        , System.ICloneable
        , IVisitable
        , IFormattedLineOrBlock
    {
        /// <summary>
        /// Property identifiers passed to get and GetHasProperty to look up this node's offsets,
        /// position, inline-progression-dimension and column span; the CP_ values select the
        /// optimum and minimum components of the inline-progression-dimension property.
        /// </summary>
        private const short PR_TOP = 4;
        private const short PR_RIGHT = 5;
        private const short PR_BOTTOM = 6;
        private const short PR_LEFT = 7;
        private const short PR_POSITION = 91;
        private const short PR_INLINE_PROGRESSION_DIMENSION = 101;
        private const short PR_X_SPAN = 142;
        private const short CP_MINIMUM = 285;
        private const short CP_OPTIMUM = 287;

        /// <summary>
        /// Height added by expandInRowBPDTo to reach a row's size; it stays zero until that method
        /// actually grows the block.
        /// </summary>
        protected int _expansion_to_row_size = 0;
        public abstract System.Object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit();
        public BlockLevelNode(RenderingContext rc) :
            base(rc)
        {
        }
        /// <summary>
        /// Properties are built from the XML attributes here, while the single-argument constructor
        /// leaves them for the caller to set up.
        /// </summary>
        public BlockLevelNode(RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs) :
            base(rc)
        {
            createProperties(context, attrs);
        }
        public override object Clone()
        {
            BlockLevelNode clone = (BlockLevelNode)base.Clone();
            return clone;
        }
        /// <summary>
        /// Subtracts the two resolved lengths named by the attribute ids; for example mps 100000
        /// with start 5000 and end 3000 gives 92000, and the result is not clamped at zero.
        /// </summary>
        protected int subtractStartAndEnd(int mps, short startAttrId, short endAttrId)
        {
            int startVal = this.get(startAttrId).getMps(this);
            int endVal = this.get(endAttrId).getMps(this);
            mps -= startVal;
            mps -= endVal;
            return mps;
        }
        /// <summary>
        /// Total inline space taken by start border and padding plus end border and end padding;
        /// for example start 6000, end padding 4000 and end border 1000 give 11000.
        /// </summary>
        public int getBordersAndPaddingInlineProgressionDimension()
        {
            int borderAndPadding = getBorderAndPaddingStart();
            int paddingEnd = getPaddingEnd();
            borderAndPadding += getBorderWidthEnd();
            borderAndPadding += paddingEnd;
            return borderAndPadding;
        }
        /// <summary>
        /// Counts padding only; borders in the block direction are not included here.
        /// </summary>
        protected int amountOfBlockPDPadding()
        {
            int padding = getPaddingBefore() + getPaddingAfter();
            return padding;
        }
        /// <summary>
        /// Climbs the parent chain to the nearest flow or static-content ancestor and throws
        /// IbexException when the top is reached without one, so the result is never null.
        /// </summary>
        public AbstractFlowOrStaticContent getContainingFlowOrStaticContent()
        {
            ObjectWithAttributes walk = getParent();
            while (walk != null && !(walk is AbstractFlowOrStaticContent)) {
                walk = walk.getParent();
            }
            if (walk == null) {
                throw new IbexException("Cannot locate parent flow of block");
            }
            return (AbstractFlowOrStaticContent)walk;   // down here we don't have broken ownership, if we think of parents the other way down (!), so it is safe to talk of 'containment'

        }

        /// <summary>
        /// Same climb, but only an FOFlow ends it, so a block whose ancestors include static
        /// content and no FOFlow throws.
        /// </summary>
        public FOFlow getContainingFlow()
        {
            ObjectWithAttributes walk = getParent();
            while (walk != null && !(walk is FOFlow)) {
                walk = walk.getParent();
            }
            if (walk == null) {
                throw new IbexException("Cannot locate parent flow of block");
            }
            return (FOFlow)walk;

        }

        /// <summary>
        /// Adds inline borders and padding to a content width, the reverse of subtracting them with
        /// subtractStartAndEnd.
        /// </summary>
        public int expandContentWidthToGetBlockWidth(int contentWidth)
        {
            int blockWidth = contentWidth + this.getBorderAndPaddingInline();
            return blockWidth;
        }
        public override string getDescriptionForErrorMessages()
        {
            return "block";
        }
        /// <summary>
        /// At the top of a page this never rejects, so an oversized space-before is still tried
        /// there rather than pushed to yet another page.
        /// </summary>
        private bool getSpaceBeforeIsTooBig(GetAreaContext context)
        {
            if (space_before > context.getMps() && !context.getAtTopOfPage()) {
                return true;    // won't split
            }
            return false;
        }
        /// <summary>
        /// Reads context.padding, which callers must set to the block-direction borders and padding
        /// first.
        /// </summary>
        private bool getPaddingIsTooBig(GetAreaContext context)
        {
            if (context.padding > context.getMps() && !context.getAtTopOfPage()) {
                return true;    // won't split
            }
            return false;
        }
        /// <summary>
        /// Keep-together only blocks a split away from the top of a page and when the whole
        /// allocated height exceeds the space given to children; at the top of a page the block may
        /// still break.
        /// </summary>
        private bool getKeepTogetherAndNotAtTopOfPage(RenderingContext rc, GetAreaContext context, GetAreaContext childContext)
        {
            if (getKeepTogetherInPageOrColumn(rc, childContext.getMps()) && !context.getAtTopOfPage()) {
                if (this.allocation_block_progression_dimension > childContext.getMps()) {
                    return true;    // won't split
                }
            }
            return false;
        }
        /// <summary>
        /// Default lets widows and orphans never stop a split; subclasses override it.
        /// </summary>
        public virtual bool getWidowsAndOrphansPreventSplit(int widows, int orphans)
        {
            return false;
        }
        /// <summary>
        /// The null default makes getCanBeSplit_VerticalContent report that the block cannot split.
        /// </summary>
        protected virtual IEnumerable getChildrenDownPageForSplitting()
        {
            return null;
        }

        /// <summary>
        /// Header and trailer sizes are taken off the children's space in getCanBeSplit; both are
        /// zero by default.
        /// </summary>
        protected virtual int getSizeOfHeader()
        {
            return 0;
        }
        protected virtual int getSizeOfTrailer()
        {
            return 0;
        }

        /// <summary>
        /// Works on a copy of inputContext so the padding stored below does not reach the caller.
        /// Checks run in order: space-before, borders and padding, whole-block fit, keep-together,
        /// widows and orphans, remaining space, then children. Example: mps 50000, allocation
        /// 30000, space before and after 5000 each gives 40000, which fits, so it returns true
        /// without looking at children; a total of exactly 50000 fails the strict test and goes on
        /// to the deeper checks.
        /// </summary>
        public bool getCanBeSplit(RenderingContext rc, GetAreaContext inputContext)
        {
            GetAreaContext context = new GetAreaContext(inputContext);
            if (getSpaceBeforeIsTooBig(context)) {
                return false;   // won't split, next attempts to split will come in at top of page with context.getAtTopOfPage() == true
            }
            context.padding = getBordersAndPaddingBlockProgressionDimension();
            if (getPaddingIsTooBig(context)) {
                return false;   // won't split, next attempts to split will come in at top of page with context.getAtTopOfPage() == true

            }
            // Whether space-before and space-after count toward the footprint is set by the two
            // static flags shared by all nodes.
            int willBeTakingUp = this.allocation_block_progression_dimension;
            if (add_space_before_when_fitting) {
                willBeTakingUp += this.space_before;
            }
            if (add_space_after_when_fitting) {
                willBeTakingUp += this.space_after;
            }
            if (willBeTakingUp < context.getMps()) {
                return true;    // fits already, can split

            }
            // The child context comes from the parent context and this node, and header and
            // trailer are removed, so available is the space children really get.
            GetAreaContext childContext = new GetAreaContext(context);
            childContext.setChildContextMPSFromParentContext(context, this);
            childContext.reduceMpsBy(this.getSizeOfHeader());
            childContext.reduceMpsBy(this.getSizeOfTrailer());

            if (getKeepTogetherAndNotAtTopOfPage(rc, context, childContext)) {
                return false;   // won't split, next attempts to split will come in at top of page with context.getAtTopOfPage() == true
            }
            if (getWidowsAndOrphansPreventSplit(getWidows(), getOrphans())) {
                return false;   // won't split, next attempts to split will come in at top of page with context.getAtTopOfPage() == true
            }
            int available = childContext.getMps();
            // With no space left for children, no part of the block can be placed here.
            if (available <= 0) {
                return false;
            }
            // Side-by-side content can only break if every side-by-side child can; stacked content
            // is checked child by child down the page.
            if (this.getHasMoreThanOneBlockHorizontally()) {
                return this.getCanBeSplit_HorizontalContent(rc, childContext, available);
            } else {
                return this.getCanBeSplit_VerticalContent(rc, childContext, available);
            }
        }
        protected virtual bool getCanBeSplit_WidowsOrphans(RenderingContext rc, GetAreaContext childContext)
        {
            return true;
        }
        /// <summary>
        /// Measures the leading run that must stay together: the first child plus each following
        /// child that itself has keep-with-next, stopping at the first that does not. Example:
        /// 20000, then 15000 with keep-with-next, then one without gives 35000, which fits in 40000
        /// and returns true. Otherwise every child must itself be splittable, and any child that
        /// refuses or does not implement AnObjectWhichCanBeSplit gives false.
        /// </summary>
        public bool getCanBeSplit_VerticalContent(RenderingContext rc, GetAreaContext childContext, int available)
        {
            if (!this.getCanBeSplit_WidowsOrphans(rc, childContext)) {
                return false;
            }
            IEnumerable childrenDownPage = this.getChildrenDownPageForSplitting();
            if (childrenDownPage == null) {
                return false;   // won't split, next attempts to split will come in at top of page with context.getAtTopOfPage() == true
            }
            // This enumerator only tests for an empty list, which gives false; the children are
            // requested again at each loop so a fresh sequence is walked.
            IEnumerator ctForCheck = childrenDownPage.GetEnumerator();
            if (!ctForCheck.MoveNext()) {
                return false;   // won't split
            }
            bool first = true;
            int childrenDown = 0;
            foreach (ObjectWithAttributes oa in childrenDownPage) {
                int willBeTakingUp = oa.allocation_block_progression_dimension;
                if (add_space_before_when_fitting) {
                    willBeTakingUp += oa.space_before;
                }
                if (add_space_after_when_fitting) {
                    willBeTakingUp += oa.space_after;
                }
                if (first) {
                    childrenDown += willBeTakingUp;
                    first = false;
                } else {
                    if (oa.getHasKeepWithNextWithinPageOrColumn()) {
                        childrenDown += willBeTakingUp;
                    } else {
                        break;
                    }
                }
            }
            if (childrenDown < available) {
                return true;    // fits already, can split
            }
            IEnumerable childrenDownPage2 = this.getChildrenDownPageForSplitting();
            if (childrenDownPage2 == null) {
                return false;   // won't split
            }
            foreach (ObjectWithAttributes oa in childrenDownPage2) {
                if (oa is AnObjectWhichCanBeSplit) {
                    AnObjectWhichCanBeSplit ct = (AnObjectWhichCanBeSplit)oa;
                    if (!ct.getCanBeSplit(rc, childContext)) {
                        return false;
                    }
                } else {
                    return false;
                }
            }
            return true;
        }

        public bool getCanBeSplit_HorizontalContent(RenderingContext rc, GetAreaContext childContext, int available)
        {
            // The cast throws InvalidCastException for a subclass that reports several horizontal
            // blocks without implementing IHorizontalChildren.
            IHorizontalChildren ih = (IHorizontalChildren)this;
            ExtendedList<object> children = ih.getHorizontalChildren();
            // Unlike the vertical case, having no children counts as splittable.
            if (children == null || children.Count == 0) {
                return true;    // no children, no problem
            }
            foreach (ObjectWithAttributes ob in children) {
                if (ob is AnObjectWhichCanBeSplit) {
                    AnObjectWhichCanBeSplit ct = ob as AnObjectWhichCanBeSplit;
                    if (!ct.getCanBeSplit(rc, childContext)) {
                        return false;    // won't split, next attempts to split will come in at top of page with context.getAtTopOfPage() == true
                    }
                } else {
                    return false;    // won't split
                }
            }
            return true;
        }

        /// <summary>
        /// Once split, the leading part loses its bottom border unless the
        /// retain-after-border-on-split setting keeps it.
        /// </summary>
        public void suppressBottomBorderOfLeadingPart()
        {
            if (!getRetainAfterBorderOnSplit()) {
                setBorder(border_side.bottom, border_style.none);
            }
        }
        /// <summary>
        /// The trailing part likewise loses its top border unless the retain-before-border-on-split
        /// setting keeps it.
        /// </summary>
        public void suppressTopBorderOfTrailingPart()
        {
            if (!getRetainBeforeBorderOnSplit()) {
                setBorder(border_side.top, border_style.none);
            }
        }
        /// <summary>
        /// Makes this node a new head part of source: it copies parent, direction, area fields and
        /// colours, attributes, borders, XML location and load state, and resets start encroachment
        /// and indent caches. The floats list is handed over and cleared on source, so only one
        /// part owns it; markers are moved as well.
        /// </summary>
        public virtual void initialiseHead(ObjectWithAttributes source)
        {
            if (source != null) {
                this.setParent(source.getParent());
            }
            this.traits_rtl = source.traits_rtl;
            setAreaFieldsAndColorsFrom(source, false, true);
            appendAttributesFrom(source);
            this.start_encroachment = 0;
            this.invalidateIndentCaches();
            setBordersToCloneOf(source);
            this._location_line = source.getXMLLocationLine();
            this._location_pos = source.getXMLLocationPos();
            setCompletelyLoaded(source.getCompletelyLoaded());
            if (source._floats_contained_in_this_ref_area != null) {
                this._floats_contained_in_this_ref_area = source._floats_contained_in_this_ref_area;
                source._floats_contained_in_this_ref_area = null;
            }
            this.moveMarkersFrom(source);
        }
        /// <summary>
        /// Guards against offsetting the same node twice across repeated layout passes.
        /// </summary>
        private bool _relativePosnApplied;
        /// <summary>
        /// Only the value "relative" has an effect. Left wins over right and top over bottom, and
        /// right or bottom are negated. Example: left auto, right 10000 and top 5000 move the node
        /// by -10000 horizontally and +5000 vertically.
        /// </summary>
        protected void applyAnyRelativePositioning()
        {
            if (_relativePosnApplied) {
                return;
            }
            ibex4.properties.Property postype = this.get((short)PR_POSITION);
            if (postype.getIsAuto(this)) {
                return;
            }
            string sPostype = postype.getString(this);
            if (!"relative".Equals(sPostype)) {
                return;
            }
            ibex4.properties.Property psleft = this.get((short)PR_LEFT);
            ibex4.properties.Property psright = this.get((short)PR_RIGHT);
            ibex4.properties.Property pstop = this.get((short)PR_TOP);
            ibex4.properties.Property psbottom = this.get((short)PR_BOTTOM);
            int mpsWidth = 0;
            int mpsHeight = 0;
            if (!psleft.getIsAuto(this)) {
                mpsWidth = psleft.getMps(this);
            } else {
                if (!psright.getIsAuto(this)) {
                    mpsWidth = -psright.getMps(this);
                }
            }
            if (!pstop.getIsAuto(this)) {
                mpsHeight = pstop.getMps(this);
            } else {
                if (!psbottom.getIsAuto(this)) {
                    mpsHeight = -psbottom.getMps(this);
                }
            }
            this.offsetObject(mpsWidth, mpsHeight);
            _relativePosnApplied = true;
        }

        /// <summary>
        /// Default places nothing and reports that all content was placed.
        /// </summary>
        public virtual bool positionChildElementsImpl(RenderingContext rc
                    , AreaStack stack, int bpd_limit, bool discardOverflow
                    , ibex4.layout.Spacing spacing
                    , int current_column_number_zerobased)
        {
            return true;
        }
        /// <summary>
        /// Only widens the block, never narrows it. Example: allocation 100000, optimum 120000 and
        /// inline borders and padding 10000 give 130000, clamped by
        /// getMaxWidthFitsWithinParentWidth, and content_ipd becomes that width minus all inline
        /// borders and padding.
        /// </summary>
        private void setInlineProgressionDimensionIfSpecified_Optimum(bool is_absolutely_positioned, ibex4.properties.Property opt_prop)
        {
            int spec_opt = opt_prop.getMps(this);
            spec_opt += getBorderAndPaddingInline();
            if (this.allocation_ipd < spec_opt) {
                spec_opt = this.getMaxWidthFitsWithinParentWidth(is_absolutely_positioned, spec_opt);
                int difference = spec_opt - this.allocation_ipd;
                this.allocation_ipd = spec_opt;
                this.content_ipd = allocation_ipd - getTotalBordersAndPaddingInlineDirection();
            }
        }
        /// <summary>
        /// Same growth and clamping as the optimum case, applied to the minimum component.
        /// </summary>
        private void setInlineProgressionDimensionIfSpecified_Minimum(bool is_absolutely_positioned, ibex4.properties.Property opt_prop)
        {
            int spec_opt = opt_prop.getMps(this);
            spec_opt += getBorderAndPaddingInline();
            if (this.allocation_ipd < spec_opt) {
                spec_opt = this.getMaxWidthFitsWithinParentWidth(is_absolutely_positioned, spec_opt);
                int difference = spec_opt - this.allocation_ipd;
                this.allocation_ipd = spec_opt;
                this.content_ipd = allocation_ipd - getTotalBordersAndPaddingInlineDirection();
            }
        }

        /// <summary>
        /// everywhere we assume inline direction is horizontal at present
        /// 
        /// </summary>
        protected void setInlineProgressionDimensionIfSpecified()
        {
            // Optimum takes precedence, and minimum is used only when optimum is auto; without the
            // property the width is left as it is.
            bool is_absolutely_positioned = this.getIsAbsolutelyPositioned();
            if (!this.GetHasProperty((short)PR_INLINE_PROGRESSION_DIMENSION))
                return;
            ibex4.properties.Property opt_prop = this.get((short)PR_INLINE_PROGRESSION_DIMENSION);
            ibex4.properties.Property optimum_prop = opt_prop.get((short)CP_OPTIMUM);
            if (!optimum_prop.getIsAuto(this)) {
                setInlineProgressionDimensionIfSpecified_Optimum(is_absolutely_positioned, optimum_prop);
            } else {
                ibex4.properties.Property minimum_prop = opt_prop.get((short)CP_MINIMUM);
                if (!minimum_prop.getIsAuto(this)) {
                    setInlineProgressionDimensionIfSpecified_Minimum(is_absolutely_positioned, minimum_prop);
                }
            }
        }


        public virtual void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter)
        {
        }

        public virtual void getLengthOfLongestLineForTableAutoFormat(MinContent mc)
        {
        }
        public virtual void updateAfterAttributesSet()
        // called after attributes scanned
        {
        }
        /// <summary>
        /// Set by callers through setStartsNewColumn and read back only through startsNewColumn.
        /// </summary>
        private bool _startsNewColumn = false;
        public void setStartsNewColumn(bool starts)
        {
            this._startsNewColumn = starts;
        }

        public bool startsNewColumn()
        {
            return this._startsNewColumn;
        }

        /// <summary>
        /// Subclasses that take part in layout must override this; the default throws with the
        /// concrete type name.
        /// </summary>
        public virtual void getPartialSolutionsImpl(RenderingContext rc,
                        AreaStack stack,
                        ibex4.layout.Solution sol, GetAreaContext context,
                        int current_column_number)
        {
            throw new IbexException("getPartialSolutionsImpl() not implemented for " + this.GetType().Name);
        }



        /// <summary>
        /// Runs the same early rejections as getCanBeSplit but writes padding into the caller's
        /// context. Keep-together is skipped while clipping. When no sub-solution is found at the
        /// top of a page with a positive space-before, it logs a warning, sets space_before to zero
        /// on the node for good, and retries once; the warning divides by 1000 with integer
        /// division, so 24500 shows as 24pts.
        /// </summary>
        public void getPartialSolutions(RenderingContext rc, AreaStack stack,
                        ibex4.layout.Solution sol, GetAreaContext context,
                        int current_column_number)
        {
            if (getSpaceBeforeIsTooBig(context))
                return;

            context.padding = getBordersAndPaddingBlockProgressionDimension();
            if (getPaddingIsTooBig(context))
                return;


            GetAreaContext childContext = new GetAreaContext(context);
            childContext.setChildContextMPSFromParentContext(context, this);
            if (!context.clipping) {
                if (getKeepTogetherAndNotAtTopOfPage(rc, context, childContext)) {
                    return;
                }
            }
            // A normal-flow reference area is never pushed, and each push is paired with a pop
            // around the call.
            bool not_na = !(this is NormalFlowReferenceArea);
            if (not_na) {
                stack.push(this);
            }
            getPartialSolutionsImpl(rc, stack, sol, childContext, current_column_number);
            if (not_na) {
                stack.pop();
            }
            if (sol.getSubSolutionCount() == 0) {
                if (context.getAtTopOfPage()) {
                    if (this.space_before > 0) {
                        Logger.getLogger().warning(getDescriptionForErrorMessages() + " at " + getXMLLocation() + " with space before = " + (this.space_before / 1000).ToString() + "pts is too big to fit on page, reducing space before to 0");
                        childContext.setAtTopOfPage(true);
                        this.space_before = 0;
                        if (not_na) {
                            stack.push(this);
                        }
                        getPartialSolutionsImpl(rc, stack, sol, childContext, current_column_number);
                        if (not_na) {
                            stack.pop();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// splitImpl returns the other part, and this node becomes the tail. Both parts re-measure
        /// their height only when a split happened; the returned part is treated as leading and
        /// loses its bottom border, this one loses its top border.
        /// </summary>
        public BlockLevelNode split(RenderingContext rc, AreaStack stack, FORegion region, ibex4.layout.Solution best, ExtendedList<object> unpositionedBlocks, int current_column_number)
        {

            bool split = getHasBeenSplit();
            BlockLevelNode part2 = splitImpl(rc, stack, region, best, unpositionedBlocks, current_column_number);
            setPart(ePart.tail);

            if (part2 != null) {
                part2.recalculateOwnBlockProgressionDimension(rc);
                this.recalculateOwnBlockProgressionDimension(rc);
                part2.suppressBottomBorderOfLeadingPart();
                this.suppressTopBorderOfTrailingPart();
            }
            return part2;
        }
        /// <summary>
        /// Static, so changing either flag changes fit checks for every block in getCanBeSplit and
        /// getCanBeSplit_VerticalContent.
        /// </summary>
        static internal bool add_space_before_when_fitting = true;
        static internal bool add_space_after_when_fitting = true;
        /// <summary>
        /// Resets contained floats and the running height before delegating, with this node on the
        /// area stack for the duration.
        /// </summary>
        public bool positionChildBlocks(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, ibex4.layout.Spacing spacing, int current_column_number_zerobased)
        {
            stack.push(this);
            this.clearFloatsContainedInThisReferenceArea();
            this.cumulative_block_progression_dimension = 0;
            bool placedFully;
            placedFully = this.positionChildElementsImpl(rc, stack, bpd_limit, discardOverflow, spacing, current_column_number_zerobased);
            stack.pop();
            return placedFully;
        }
        public abstract void performPostLayoutExpansionAndAlignment(RenderingContext rc);

        /// <summary>
        /// Blocks with their own block-progression-dimension property keep their height. Otherwise
        /// the block grows by the shortfall: minimum 50000 and allocation 42000 add 8000 to both
        /// allocation and content and record 8000. A second call then finds no shortfall and leaves
        /// the recorded 8000 alone.
        /// </summary>
        public void expandInRowBPDTo(int minHeight_Mps)
        {
            if (this.getHasBPDProperty())
                return;
            int topost = minHeight_Mps - this.allocation_block_progression_dimension;
            if (topost > 0) {
                this._expansion_to_row_size = topost;
                this.allocation_block_progression_dimension += topost;
                this.content_block_progression_dimension += topost;
            }
        }
        public abstract BlockLevelNode splitImpl(RenderingContext rc, ibex4.collections.AreaStack stack, FORegion region, ibex4.layout.Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number);

        /// <summary>
        /// True only when a span is given, is neither "all" nor "none", and converts to a non-zero
        /// integer through IntHelper.intFromString.
        /// </summary>
        public override bool getCanCalculateOwnWidthFromSpan()
        {
            if (!GetHasProperty((short)PR_X_SPAN))
                return false;
            string spanspec = this.get((short)PR_X_SPAN).getSpecifiedWithUnits();
            if ("all".Equals(spanspec)) return false;
            if ("none".Equals(spanspec)) return false;
            int span_int = IntHelper.intFromString(spanspec);
            if (span_int != 0) return true;
            return false;
        }
        /// <summary>
        /// Asks the region on the area stack for the width of span_int columns starting at the
        /// current column; it returns 0 when there is no span property or no region.
        /// </summary>
        public override int getOwnWidthFromSpan(int current_column_number_zerobased, AreaStack stack)
        {
            if (!GetHasProperty((short)PR_X_SPAN))
                return 0;
            string spanspec = this.get((short)PR_X_SPAN).getSpecifiedWithUnits();
            int span_int = IntHelper.intFromString(spanspec);
            FORegion region = stack.getRegion();
            if (region != null)
                return region.getSpannedWidth(current_column_number_zerobased, span_int);
            return 0;
        }
    }
}
