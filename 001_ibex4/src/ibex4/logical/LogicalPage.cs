/*
 * Builds and sizes the page viewport area, page reference area and all regions of one logical page
 * from a simple page master. recreateRegions fixes the order: it copies the master's attributes,
 * sizes the viewport and reference areas and applies any rotation, then creates the four static
 * regions and the body regions, computes content rectangles and traits, and finally resets the
 * vertical offset. Static regions are placed using each other's extents and precedence flags, and
 * body regions are sized inside the reference area's content box, so the order of these steps
 * matters. getRegion resolves flow names against the regions, trying exact names before the
 * default region names. The page also holds lazily created annotations keyed by string, and offers
 * two teardown paths: Dispose, and disposeOfCurrentPage, which releases and drops every region.
 */
namespace ibex4.logical
{
    using ibex4.constants;
    using ibex4.destinations.pdf;
    using ibex4.exceptions;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.layout;
    using ibex4.logging;
    using ibex4.masters;
    using ibex4.properties;
    using ibex4.regions;
    using ibex4.renderer;
    using ibex4.utils.helpers;
    using System;

    internal class LogicalPage : FixedLogicalPage, IDisposable, IVisitable, AnObjectWithBorders
    {
        /// <summary>
        /// Precedence flags: when true, the before and after regions span the full width and the
        /// start and end regions are shortened to fit below and above them. createStaticRegions
        /// resets both flags to true before it reads the templates.
        /// </summary>
        private bool _before_region_has_precedence = true;
        private bool _after_region_has_precedence = true;
        /// <summary>
        /// Constant exposed through the static getCompressed, so every page reports the same value.
        /// </summary>
        private const bool _compressed = true;
        private int _margin_left;
        private int _margin_right;
        private int _margin_top;
        private int _margin_bottom;
        /// <summary>
        /// Region extents in the same units as the page sizes, read from property 0xb0 of each
        /// static template; an extent stays at its previous value when the template is absent.
        /// </summary>
        private int _extent_before;
        private int _extent_after;
        private int _extent_start;
        private int _extent_end;
        private bool _digitalSignatureEnabled;
        private PageViewportArea _page_viewport_area;
        private PageReferenceArea _page_reference_area;
        private FORegion _region_start;
        private RegionEnd _region_end;
        private FORegion _region_before;
        private FORegion _region_after;
        /// <summary>
        /// Holds only body regions. Each of them is also in _used_regions, which additionally holds
        /// the static regions in the order before, after, start, end.
        /// </summary>
        private ExtendedList<object> _body_regions = new ExtendedList<object>();
        private ExtendedList<object> _used_regions = new ExtendedList<object>();
        private string _single_page_master_name;
        private int _logical_page_number;
        private int _physicalPageNumber;
        private collections.ExtendedMap<object, object> _annotations;
        /// <summary>
        /// Vertical offset, set to the full block-progression dimension by initialiseOffset.
        /// </summary>
        private int _currentOffsetY = 0;

        /// <summary>
        /// The page's parent is the document; the reference area is parented to this page, while
        /// the viewport area gets no parent here.
        /// </summary>
        public LogicalPage(RenderingContext rc, int logicalPageNumber, int physicalPageNumber) : base(rc)
        {
            base.setParent(rc.getDocument());
            this._page_viewport_area = new PageViewportArea(rc);
            this._page_reference_area = new PageReferenceArea(rc);
            this._page_reference_area.setParent(this);
            this._logical_page_number = logicalPageNumber;
            this._physicalPageNumber = physicalPageNumber;
        }

        public void initialiseOffset()
        {
            this._currentOffsetY = this.allocation_block_progression_dimension;
        }

        public static bool getCompressed()
        {
            return _compressed;
        }

        public int getPageNumberLogical()
        {
            return this._logical_page_number;
        }

        public void setLogicalPageNumber(int i)
        {
            this._logical_page_number = i;
        }

        public int getPageNumberPhysical()
        {
            return this._physicalPageNumber;
        }

        /// <summary>
        /// Creates the map lazily. On that first call the lookup is skipped because the new map is
        /// empty, and every call with the same key afterwards returns the same annotation object.
        /// </summary>
        public HyperlinkAnnotation getOrCreateHyperlink(string key)
        {
            HyperlinkAnnotation annotation = null;
            if (this._annotations == null)
            {
                this._annotations = new collections.ExtendedMap<object, object>();
            }
            else
            {
                annotation = (HyperlinkAnnotation)this._annotations[key];
            }
            if (annotation == null)
            {
                annotation = new HyperlinkAnnotation(0);
                this._annotations[key] = annotation;
            }
            return annotation;
        }

        /// <summary>
        /// Works like getOrCreateHyperlink, sharing the same map; the RenderingContext argument is
        /// not read here.
        /// </summary>
        public CrossReferenceAnnotation getOrCreateCrossReference(RenderingContext rc, string key)
        {
            CrossReferenceAnnotation annotation = null;
            if (this._annotations == null)
            {
                this._annotations = new collections.ExtendedMap<object, object>();
            }
            else
            {
                annotation = (CrossReferenceAnnotation)this._annotations[key];
            }
            if (annotation == null)
            {
                annotation = new CrossReferenceAnnotation(0);
                this._annotations[key] = annotation;
            }
            return annotation;
        }

        public ExtendedList<object> getUsedRegions()
        {
            return this._used_regions;
        }

        public collections.ExtendedMap<object, object> getAnnotations()
        {
            return this._annotations;
        }

        public PageReferenceArea getPageReferenceArea()
        {
            return this._page_reference_area;
        }

        public PageViewportArea getPageViewportArea()
        {
            return this._page_viewport_area;
        }

        /// <summary>
        /// The region count defaults to 1 when no template is given, so a missing static template
        /// still yields a region object and the region fields are never left null. Limited regions
        /// ignore the column count. The end type becomes a RegionEnd, which createStaticRegions
        /// casts back, and the other limited types become a LimitedRegion. A body region with more
        /// than one column also takes the template's column gap.
        /// </summary>
        private FORegion createRegion(RenderingContext rc, bool limited, string name, RegionTemplateInPageMaster master, eRegionType type)
        {
            int regionCount = 1;
            if (master != null)
            {
                regionCount = (int)master.get(Ids.COLUMN_COUNT).getInteger(master);
            }
            FORegion _FORegion = null;
            if (limited)
            {
                if (type == eRegionType.end)
                {
                    _FORegion = new RegionEnd(rc, this, name);
                }
                else
                {
                    _FORegion = new LimitedRegion(rc, name, type);
                }
            }
            else if (regionCount == 1)
            {
                _FORegion = new FORegionBody(rc, name, type, 1);
            }
            else
            {
                // This branch is reached only with a non-null master, because a null master leaves
                // regionCount at 1.
                int gap = master.get(Ids.COLUMN_GAP).getMps(this);
                _FORegion = new FORegionBody(rc, name, type, regionCount);
                _FORegion.setGap(gap);
            }
            // The parent is set before constructChildAreas so that the child areas are built under
            // a region already attached to the page reference area.
            _FORegion.setParent(this.getPageReferenceArea());
            _FORegion.constructChildAreas(rc);
            return _FORegion;
        }

        /// <summary>
        /// Page height and width must both be positive; otherwise the problem is logged as severe
        /// and an IbexException is thrown before any area is sized.
        /// </summary>
        public LogicalPage setupViewportReferenceAreas(FOPageSequence ps, FOSimplePageMaster master)
        {
            this._single_page_master_name = master.get(Ids.MASTER_NAME).getString(master);
            int h = master.get(Ids.PAGE_HEIGHT).getMps(this);
            int w = master.get(Ids.PAGE_WIDTH).getMps(this);
            this.nonrotateablearea.height = h;
            this.nonrotateablearea.width = w;
            if (this.nonrotateablearea.height <= 0)
            {
                Logger.getLogger().severe("page height is zero");
                throw new IbexException("page height is zero");
            }
            if (this.nonrotateablearea.width <= 0)
            {
                Logger.getLogger().severe("page width is zero");
                throw new IbexException("page width is zero");
            }
            this._page_viewport_area.nonrotateablearea.width = this.nonrotateablearea.width;
            this._page_viewport_area.allocation_ipd = this.nonrotateablearea.width;
            this._page_viewport_area.content_ipd = this.nonrotateablearea.width;
            this._page_viewport_area.nonrotateablearea.height = this.nonrotateablearea.height;
            this._page_viewport_area.allocation_block_progression_dimension = this.nonrotateablearea.height;
            this._page_viewport_area.content_block_progression_dimension = this.nonrotateablearea.height;
            // The viewport's top edge is placed at minus the page height, with its left edge at 0.
            this._page_viewport_area.allocation_offset_top_edge = -this.nonrotateablearea.height;
            this._page_viewport_area.allocation_offset_left_edge = 0;
            this._margin_left = master.get(Ids.MARGIN_LEFT).getMps(this);
            this._margin_right = master.get(Ids.MARGIN_RIGHT).getMps(this);
            this._margin_top = master.get(Ids.MARGIN_TOP).getMps(this);
            this._margin_bottom = master.get(Ids.MARGIN_BOTTOM).getMps(this);
            // The reference area takes attributes from the page sequence plus attribute 141 from
            // the master. calcTraits must run before the rotation switch reads the rotation from
            // those traits.
            this._page_reference_area.appendAttributesFrom(ps).appendAttributeFrom(master, 141);
            this._page_reference_area.calcTraits();
            this._page_reference_area.allocation_offset_left_edge = this._margin_left;
            this._page_reference_area.allocation_offset_top_edge = this._margin_top;
            // The reference area is the viewport content box minus the master margins. For
            // example, a width of 595000 with left and right margins of 72000 each gives an ipd of
            // 451000, placed at left offset 72000.
            this._page_reference_area.allocation_ipd = (this._page_viewport_area.content_ipd - this._margin_left) - this._margin_right;
            this._page_reference_area.allocation_block_progression_dimension = (this._page_viewport_area.content_block_progression_dimension - this._margin_top) - this._margin_bottom;
            // For 90 and 270 degrees the content ipd and block-progression dimension are swapped
            // relative to the allocation, and the origin is moved to the corner the rotation
            // needs. 180 degrees keeps the sizes and moves the origin to the far corner. The
            // default branch handles 0 and any other value returned.
            switch (this._page_reference_area.getRotationDegreesChecked())
            {
                case 90:
                    {
                        this._page_reference_area.content_rotation_ccw_degrees = 90f;
                        this._page_reference_area.content_origin_offset_x = 0;
                        this._page_reference_area.content_origin_offset_y = this._page_reference_area.allocation_block_progression_dimension;
                        this._page_reference_area.content_block_progression_dimension = this._page_reference_area.allocation_ipd;
                        this._page_reference_area.content_ipd = this._page_reference_area.allocation_block_progression_dimension;
                        return this;
                    }
                case 180:
                    {
                        this._page_reference_area.content_rotation_ccw_degrees = 180f;
                        this._page_reference_area.content_origin_offset_x = this._page_reference_area.allocation_ipd;
                        this._page_reference_area.content_origin_offset_y = this._page_reference_area.allocation_block_progression_dimension;
                        this._page_reference_area.content_block_progression_dimension = this._page_reference_area.allocation_block_progression_dimension;
                        this._page_reference_area.content_ipd = this._page_reference_area.allocation_ipd;
                        return this;
                    }
                case 270:
                    {
                        this._page_reference_area.content_rotation_ccw_degrees = 270f;
                        this._page_reference_area.content_origin_offset_x = this._page_reference_area.allocation_ipd;
                        this._page_reference_area.content_origin_offset_y = 0;
                        this._page_reference_area.content_block_progression_dimension = this._page_reference_area.allocation_ipd;
                        this._page_reference_area.content_ipd = this._page_reference_area.allocation_block_progression_dimension;
                        return this;
                    }
                case 0:
                default:
                    {
                        // The unrotated case zeroes the content offsets and copies the allocation
                        // sizes unchanged.
                        this._page_reference_area.content_rotation_ccw_degrees = 0f;
                        this._page_reference_area.content_offset_top_edge = 0;
                        this._page_reference_area.content_offset_left_edge = 0;
                        this._page_reference_area.content_block_progression_dimension = this._page_reference_area.allocation_block_progression_dimension;
                        this._page_reference_area.content_ipd = this._page_reference_area.allocation_ipd;
                        return this;
                    }
            }
        }

        /// <summary>
        /// Both region lists are emptied first, so a repeated call rebuilds them instead of
        /// appending duplicates. The master returns its static templates in the fixed order before,
        /// after, start, end, and any of them may be null.
        /// </summary>
        public LogicalPage createStaticRegions(RenderingContext rc, FOSimplePageMaster master)
        {
            this._used_regions.clear();
            this._body_regions.clear();
            RegionTemplateInPageMaster[] SRms = master.getStaticRegions();
            RegionTemplateInPageMaster SRm_before = SRms[0];
            RegionTemplateInPageMaster SRm_after = SRms[1];
            RegionTemplateInPageMaster SRm_start = SRms[2];
            RegionTemplateInPageMaster SRm_end = SRms[3];
            // All four static regions are created, even without a template, so getRegion and the
            // placement methods can call getExists on them; only regions with a template get
            // setExists(true).
            this._region_start = this.createRegion(rc, true, RegionNames.XSL_REGION_START, SRm_start, eRegionType.start);
            this._region_end = (RegionEnd)this.createRegion(rc, true, RegionNames.XSL_REGION_END, SRm_end, eRegionType.end);
            this._region_before = this.createRegion(rc, true, RegionNames.XSL_REGION_BEFORE, SRm_before, eRegionType.before);
            this._region_after = this.createRegion(rc, true, RegionNames.XSL_REGION_AFTER, SRm_after, eRegionType.after);
            this._before_region_has_precedence = true;
            this._after_region_has_precedence = true;
            // Before and after lose precedence only when their template exists and property 0xbd
            // is not "true"; a missing template keeps the default true.
            if ((SRm_before != null) && !SRm_before.get(0xbd).getSpecifiedEquals("true"))
            {
                this._before_region_has_precedence = false;
            }
            if ((SRm_after != null) && !"true".Equals(SRm_after.get(0xbd).getSpecifiedWithUnits()))
            {
                this._after_region_has_precedence = false;
            }
            // Each extent is read with its percentage basis switched temporarily: the page's
            // non-rotatable height for before and after, and its non-rotatable width for start and
            // end. The previous basis returned by setRefersTo is restored after getMps. Read-only
            // properties are neither switched nor restored.
            ePercentRefersTo resolver = ePercentRefersTo.width;
            if (SRm_before != null)
            {
                ibex4.properties.Property p = SRm_before.get(0xb0);
                if (!p.getIsReadOnly())
                {
                    resolver = p.setRefersTo(ePercentRefersTo.nonrotatable_height);
                }
                this._extent_before = p.getMps(this);
                if (!p.getIsReadOnly())
                {
                    p.setRefersTo(resolver);
                }
                this._region_before.setExists(true);
            }
            if (SRm_after != null)
            {
                ibex4.properties.Property u = SRm_after.get(0xb0);
                if (!u.getIsReadOnly())
                {
                    resolver = u.setRefersTo(ePercentRefersTo.nonrotatable_height);
                }
                this._extent_after = u.getMps(this);
                if (!u.getIsReadOnly())
                {
                    u.setRefersTo(resolver);
                }
                this._region_after.setExists(true);
            }
            if (SRm_start != null)
            {
                ibex4.properties.Property r2 = SRm_start.get(0xb0);
                if (!r2.getIsReadOnly())
                {
                    resolver = r2.setRefersTo(ePercentRefersTo.nonrotatable_width);
                }
                this._extent_start = r2.getMps(this);
                if (!r2.getIsReadOnly())
                {
                    r2.setRefersTo(resolver);
                }
                this._region_start.setExists(true);
            }
            if (SRm_end != null)
            {
                ibex4.properties.Property r2 = SRm_end.get(0xb0);
                if (!r2.getIsReadOnly())
                {
                    resolver = r2.setRefersTo(ePercentRefersTo.nonrotatable_width);
                }
                this._extent_end = r2.getMps(this);
                if (!r2.getIsReadOnly())
                {
                    r2.setRefersTo(resolver);
                }
                this._region_end.setExists(true);
            }
            // Placement happens only after all four extents and exists flags are set, because
            // placing one region reads the extents and existence of its neighbours. For example,
            // placeRegionBefore needs _extent_start and _region_start.getExists().
            if (SRm_before != null)
            {
                this._region_before.appendAttributesFrom(SRm_before).calcTraits();
                // The region's name comes from property 0xbe of its template; getRegion matches
                // flows against this name.
                this._region_before.setName(SRm_before.get(0xbe).getString(SRm_before));
                this._used_regions.push_back(this._region_before);
                this.placeRegionBefore();
            }
            if (SRm_after != null)
            {
                this._region_after.appendAttributesFrom(SRm_after).calcTraits();
                this._used_regions.push_back(this._region_after);
                string s = SRm_after.get(0xbe).getString(SRm_after);
                this._region_after.setName(SRm_after.get(0xbe).getString(SRm_after));
                this.placeRegionAfter();
            }
            if (SRm_start != null)
            {
                this._region_start.appendAttributesFrom(SRm_start).calcTraits();
                this._used_regions.push_back(this._region_start);
                this._region_start.setName(SRm_start.get(0xbe).getString(SRm_start));
                this.placeRegionStart();
            }
            if (SRm_end != null)
            {
                this._region_end.appendAttributesFrom(SRm_end).calcTraits();
                this._used_regions.push_back(this._region_end);
                this._region_end.setName(SRm_end.get(0xbe).getString(SRm_end));
                this.placeRegionEnd();
            }
            return this;
        }

        /// <summary>
        /// Each body template becomes a region sized inside the reference area's content box minus
        /// its own margins. For example, a content ipd of 451000 with left 10000 and right 20000
        /// gives an ipd of 421000 at left offset 10000. A null template list adds no body regions.
        /// </summary>
        public LogicalPage createBodyRegions(RenderingContext rc, FOSimplePageMaster master)
        {
            ibex4.formattingobjects.ExtendedList<object> _regions = master.getBodyRegionTemplates();
            if (_regions != null)
            {
                foreach (RegionTemplateInPageMaster reg_templ in _regions)
                {
                    int left = reg_templ.get(Ids.MARGIN_LEFT).getMps(this);
                    int right = reg_templ.get(Ids.MARGIN_RIGHT).getMps(this);
                    int top = reg_templ.get(Ids.MARGIN_TOP).getMps(this);
                    int bottom = reg_templ.get(Ids.MARGIN_BOTTOM).getMps(this);
                    string name = reg_templ.get(Ids.REGION_NAME).getString(reg_templ);
                    // createRegion is called with limited false, so the template's column count
                    // decides whether the region is multi-column.
                    FORegion _FORegion = this.createRegion(rc, false, name, reg_templ, eRegionType.body);
                    _FORegion.setExists(true).appendAttributesFrom(reg_templ).calcTraits();
                    this._used_regions.push_back(_FORegion);
                    this._body_regions.push_back(_FORegion);
                    _FORegion.allocation_offset_top_edge = top;
                    _FORegion.allocation_offset_left_edge = left;
                    _FORegion.allocation_ipd = (this._page_reference_area.content_ipd - left) - right;
                    _FORegion.allocation_block_progression_dimension = (this._page_reference_area.content_block_progression_dimension - top) - bottom;
                }
            }
            return this;
        }

        /// <summary>
        /// Runs over _used_regions, so it covers static and body regions alike, but only those with
        /// a template.
        /// </summary>
        public LogicalPage calculateRegionContentRectangles()
        {
            foreach (FORegion r in this._used_regions)
            {
                r.calculateContentRectangle();
            }
            return this;
        }

        public LogicalPage calculateRegionTraits()
        {
            foreach (FORegion r in this._used_regions)
            {
                r.calcTraits();
            }
            return this;
        }

        public FORegion getRegion(string name)
        {
            return this.getRegion(name, true);
        }

        /// <summary>
        /// Exact names are tried first: the existing static regions in the order before, after,
        /// start, end, then the existing body regions in list order. The standard default names
        /// come next. The body name maps to the first existing body region, so a flow using the
        /// body name still finds a body region that was renamed. A name that still matches nothing
        /// throws an IbexException, or returns null when exceptionIfMissing is false.
        /// </summary>
        public FORegion getRegion(string name, bool exceptionIfMissing)
        {
            if (this._region_before.getExists() && this._region_before.getName().Equals(name))
            {
                return this._region_before;
            }
            if (this._region_after.getExists() && this._region_after.getName().Equals(name))
            {
                return this._region_after;
            }
            if (this._region_start.getExists() && this._region_start.getName().Equals(name))
            {
                return this._region_start;
            }
            if (this._region_end.getExists() && this._region_end.getName().Equals(name))
            {
                return this._region_end;
            }
            foreach (FORegion r in this._body_regions)
            {
                if (r.getExists() && r.getName().Equals(name))
                {
                    return r;
                }
            }
            if (RegionNames.XSL_REGION_BODY.Equals(name))
            {
                foreach (FORegion r in this._body_regions)
                {
                    if (r.getExists())
                    {
                        return r;
                    }
                }
            }
            if (RegionNames.XSL_REGION_AFTER.Equals(name) && this._region_after.getExists())
            {
                return this._region_after;
            }
            if (RegionNames.XSL_REGION_BEFORE.Equals(name) && this._region_before.getExists())
            {
                return this._region_before;
            }
            if (RegionNames.XSL_REGION_END.Equals(name) && this._region_end.getExists())
            {
                return this._region_end;
            }
            if (RegionNames.XSL_REGION_START.Equals(name) && this._region_start.getExists())
            {
                return this._region_start;
            }
            if (exceptionIfMissing)
            {
                throw new IbexException("an fo:flow references a page-master '" + this._single_page_master_name + "' which does not have a region with region-name='" + name + "'");
            }
            return null;
        }

        /// <summary>
        /// Returns null for an empty list or an empty name. Unlike getRegion, the match is by name
        /// alone and ignores the exists flag.
        /// </summary>
        public FORegion getBodyRegion(string region_name)
        {
            if (ExtendedList<object>.empty(this._body_regions) || StringHelper.empty(region_name))
            {
                return null;
            }
            foreach (FORegion r in this._body_regions)
            {
                if (region_name.Equals(r.getName()))
                {
                    return r;
                }
            }
            return null;
        }

        public FORegion getBodyRegionFirst()
        {
            if (ExtendedList<object>.empty(this._body_regions))
            {
                return null;
            }
            return (FORegion)this._body_regions.first();
        }

        /// <summary>
        /// Returns null when the page master had no before region; the region object itself always
        /// exists after createStaticRegions.
        /// </summary>
        public FORegion getHeaderRegion()
        {
            if (this._region_before.getExists())
            {
                return this._region_before;
            }
            return null;
        }

        public FORegion getFooterRegion()
        {
            if (this._region_after.getExists())
            {
                return this._region_after;
            }
            return null;
        }

        /// <summary>
        /// This is the reference area's allocation ipd, before rotation and before any region
        /// margins.
        /// </summary>
        public int getContentRectangleWidth()
        {
            return this._page_reference_area.allocation_ipd;
        }

        /// <summary>
        /// Disposes the static regions through their fields and the body regions through their
        /// list. _used_regions holds the same objects and is only cleared, so no region is disposed
        /// twice. The fields keep their references.
        /// </summary>
        public void Dispose()
        {
            if (this._annotations != null)
            {
                this._annotations.Clear();
            }
            if (this._region_before != null)
            {
                this._region_before.Dispose();
            }
            if (this._region_after != null)
            {
                this._region_after.Dispose();
            }
            if (this._region_start != null)
            {
                this._region_start.Dispose();
            }
            if (this._region_end != null)
            {
                this._region_end.Dispose();
            }
            if (!ExtendedList<object>.empty(this._body_regions))
            {
                foreach (FORegion r in this._body_regions)
                {
                    r.Dispose();
                }
            }
            if (!ExtendedList<object>.empty(this._used_regions))
            {
                this._used_regions.clear();
            }
        }

        /// <summary>
        /// The before region sits at the top of the reference area, one extent tall. Without
        /// precedence it is narrowed to stay clear of the start and end regions. For example, with
        /// a content ipd of 500000, a start extent of 50000 and an end extent of 30000, it starts
        /// at left 50000 with an ipd of 420000.
        /// </summary>
        private void placeRegionBefore()
        {
            this._region_before.allocation_offset_top_edge = 0;
            this._region_before.allocation_offset_left_edge = 0;
            this._region_before.allocation_block_progression_dimension = this._extent_before;
            this._region_before.allocation_ipd = this._page_reference_area.content_ipd;
            if (!this._before_region_has_precedence)
            {
                if (this._region_start.getExists())
                {
                    this._region_before.allocation_offset_left_edge += this._extent_start;
                    this._region_before.allocation_ipd -= this._extent_start;
                }
                if (this._region_end.getExists())
                {
                    this._region_before.allocation_ipd -= this._extent_end;
                }
            }
        }

        private void placeRegionAfter()
        {
            // The after region's top edge is the content height minus its extent: 700000 - 40000
            // gives 660000.
            this._region_after.allocation_offset_top_edge = this._page_reference_area.content_block_progression_dimension - this._extent_after;
            this._region_after.allocation_offset_left_edge = 0;
            this._region_after.allocation_block_progression_dimension = this._extent_after;
            this._region_after.allocation_ipd = this._page_reference_area.content_ipd;
            if (!this._after_region_has_precedence)
            {
                if (this._region_start.getExists())
                {
                    this._region_after.allocation_offset_left_edge += this._extent_start;
                    this._region_after.allocation_ipd -= this._extent_start;
                }
                if (this._region_end.getExists())
                {
                    this._region_after.allocation_ipd -= this._extent_end;
                }
            }
        }

        /// <summary>
        /// Start and end regions run the full content height, minus the before and after extents
        /// wherever those regions exist and have precedence. For example, a height of 700000 with a
        /// before extent of 60000 and an after extent of 40000 gives 600000, starting at top 60000.
        /// </summary>
        private void placeRegionStart()
        {
            this._region_start.allocation_offset_top_edge = 0;
            this._region_start.allocation_offset_left_edge = 0;
            this._region_start.allocation_ipd = this._extent_start;
            this._region_start.allocation_block_progression_dimension = this._page_reference_area.content_block_progression_dimension;
            if (((this._region_before != null) && this._region_before.getExists()) && this._before_region_has_precedence)
            {
                this._region_start.allocation_block_progression_dimension -= this._extent_before;
                this._region_start.allocation_offset_top_edge = this._extent_before;
            }
            if (((this._region_after != null) && this._region_after.getExists()) && this._after_region_has_precedence)
            {
                this._region_start.allocation_block_progression_dimension -= this._extent_after;
            }
        }

        private void placeRegionEnd()
        {
            this._region_end.allocation_offset_top_edge = 0;
            // The end region is placed flush with the right edge of the content box: content ipd
            // minus the end extent.
            this._region_end.allocation_offset_left_edge = this._page_reference_area.content_ipd - this._extent_end;
            this._region_end.allocation_ipd = this._extent_end;
            this._region_end.allocation_block_progression_dimension = this._page_reference_area.content_block_progression_dimension;
            if (((this._region_before != null) && this._region_before.getExists()) && this._before_region_has_precedence)
            {
                this._region_end.allocation_block_progression_dimension -= this._extent_before;
                this._region_end.allocation_offset_top_edge = this._extent_before;
            }
            if (((this._region_after != null) && this._region_after.getExists()) && this._after_region_has_precedence)
            {
                this._region_end.allocation_block_progression_dimension -= this._extent_after;
            }
        }

        public void enableDigitalSignature()
        {
            this._digitalSignatureEnabled = true;
        }

        public bool isDigitalSignatureEnabled()
        {
            return this._digitalSignatureEnabled;
        }

        /// <summary>
        /// The master is looked up by name among the layout master set's page masters and must be a
        /// simple page master; a missing name throws an IbexException. The steps below must run in
        /// this order, because each step reads sizes produced by the one before.
        /// </summary>
        public void recreateRegions(RenderingContext rc, FOPageSequence ps, string nameOfPageReferenceMaster)
        {
            FODocument_Implementation doc = (FODocument_Implementation)rc.getDocument();
            StringToPageMasterMap _set = rc.getLayoutMasterSet().getPageMasters();
            FOSimplePageMaster master = (FOSimplePageMaster)_set[nameOfPageReferenceMaster];
            if (master == null)
            {
                throw new IbexException(" a page-sequence uses " + 182 + " '" + nameOfPageReferenceMaster + "' which was not found");
            }
            this.clearAttributes();
            this.appendAttributesFrom(master);
            this.setupViewportReferenceAreas(ps, master);
            this.createStaticRegions(rc, master);
            this.createBodyRegions(rc, master);
            this.calculateRegionContentRectangles();
            this.calculateRegionTraits();
            this.initialiseOffset();
        }

        /// <summary>
        /// The page is pushed onto the visitor, the used regions are visited, and the page is
        /// popped, so every push is matched by a pop.
        /// </summary>
        public void accept(IVisitor visitor)
        {
            visitor.push(this);
            this._used_regions.accept(visitor);
            visitor.pop();
        }

        public ExtendedList<object> getBodyRegions()
        {
            return this._body_regions;
        }

        /// <summary>
        /// Unlike Dispose, this releases every region and nulls the region fields, the reference
        /// and viewport areas and the annotations. Afterwards, lookups such as getRegion or
        /// getHeaderRegion cannot be used on this page.
        /// </summary>
        public void disposeOfCurrentPage()
        {
            this._annotations = null;
            if (!ExtendedList<object>.empty(this._body_regions))
            {
                foreach (FORegion r in this._body_regions)
                {
                    r.release();
                }
                this._body_regions.clear();
            }
            this._page_reference_area = null;
            this._page_viewport_area = null;
            if (this._region_before != null)
            {
                this._region_before.release();
                this._region_before = null;
            }
            if (this._region_after != null)
            {
                this._region_after.release();
                this._region_after = null;
            }
            if (this._region_start != null)
            {
                this._region_start.release();
                this._region_start = null;
            }
            if (this._region_end != null)
            {
                this._region_end.release();
                this._region_end = null;
            }
            this._used_regions.clear();
        }

        /// <summary>
        /// True when there are no body regions or when every body region reports that it holds
        /// nothing; static regions are not checked.
        /// </summary>
        public bool getHasNothingInBodyRegions()
        {
            if (this._body_regions == null)
            {
                return true;
            }
            foreach (FORegion r in this._body_regions)
            {
                if (!r.getHasNothingInIt())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
