/*
 * Sizes and positions an inline external graphic. calculateWidth reads the image's intrinsic size,
 * caps it by the nearest ancestor's content width and the available region height, and then
 * applies the content-width/height and viewport (inline/block-progression-dimension) properties in
 * an order chosen by whether scaling constants are used, optionally keeping the aspect ratio. It
 * stores the scaled and unscaled image sizes and the viewport content and allocation sizes in
 * shared fields. OnRepositioned later reads those fields to align the image inside its viewport.
 * reduceWidthTo, recalculateBlockProgressionDimension and generatePlacementRecords also work from
 * the stored sizes, so calculateWidth must have run first.
 */
using ibex4.utils.columnwidthcalcs;
using ibex4.interfaces;
using ibex4.constants;
using ibex4.renderer;
using ibex4.logical;
using ibex4.destinations.pdf;
using ibex4.logging;
using System;
using ibex4.utils.helpers;
using ibex4.properties.generated;
using ibex4.properties;
using ibex4.destinations.pdf.writers;
using ibex4.regions;

namespace ibex4.formattingobjects.inline
{
    /// <summary>
    /// Inline leaf that holds one LogicalImage and keeps two sizes apart: the viewport (content_ipd
    /// and content_block_progression_dimension) and the image drawn inside it (the scaled fields),
    /// which may be smaller and is then offset by alignment.
    /// </summary>
    internal class FOExternalGraphic : WordBase, IShrinkableWidth, ICloneable, IPDFWritable
    {
        /// <summary>
        /// Transform handed to link placement records; it is only stored and returned here.
        /// </summary>
        private Transform _link_placement_transform;
        private LogicalImage _image;
        /// <summary>
        /// Image size after all sizing properties are applied, written at the end of calculateWidth
        /// and changed again by reduceWidthTo.
        /// </summary>
        private int _image_width_scaled;
        private int _image_height_scaled;
        /// <summary>
        /// Intrinsic image size as reported by the image, kept as the last fallback for the aspect
        /// ratio in reduceWidthTo.
        /// </summary>
        private int _image_height_unscaled;
        private int _image_width_unscaled;

        /// <summary>
        /// Offsets of the image inside the content area, recomputed by OnRepositioned from the free
        /// space and the alignment properties.
        /// </summary>
        public int image_offset_start_edge;
        public int image_offset_before_edge;

        public FOExternalGraphic(RenderingContext rc,
                                 float fontSize,
                                 LogicalImage image,
                                 LogicalPage page)
            : base(rc, fontSize, page)
        {
            _image = image;
        }

        public FOExternalGraphic(RenderingContext rc) : base(rc)
        {
        }

        /// <summary>
        /// Replaces the image after construction, for instances built with the
        /// rendering-context-only constructor, which leaves _image unset.
        /// </summary>
        public void setImage(LogicalImage im)
        {
            _image = im;
        }

        /// <summary>
        /// A graphic never counts as whitespace, so line handling keeps it even when it is the only
        /// item on a line.
        /// </summary>
        public override bool getIsWhitespace()
        {
            return false;
        }

        public Transform getLinkPlacementTransform()
        {
            return _link_placement_transform;
        }

        public void setLinkPlacementTransform(Transform t)
        {
            _link_placement_transform = t;
        }

        /// <summary>
        /// Line height for this item comes from the image rather than from font metrics.
        /// </summary>
        public override HeightSource getHeightSource()
        {
            return HeightSource.Image;
        }

        public LogicalImage getImage()
        {
            return _image;
        }

        /// <summary>
        /// Applies block-progression-dimension to the viewport height. A non-auto optimum pins min,
        /// optimum and max to one value; otherwise min raises and max lowers the optimum. Example:
        /// optimum 500, minimum auto, maximum 300 gives max 300 and optimum 300.
        /// </summary>
        private void applyViewportHeightConstraints(SizingMPS_Height viewport_height)
        {
            Property content_height = @get(Ids.BLOCK_PROGRESSION_DIMENSION);
            Property content_height_optimum = content_height.@get(Ids.OPTIMUM);
            Property content_height_minimum = content_height.@get(Ids.MINIMUM);
            Property content_height_maximum = content_height.@get(Ids.MAXIMUM);
            if (!content_height_optimum.getIsAuto(this))
            {
                int new_optimum = content_height_optimum.getMps(this);
                viewport_height.optimum = new_optimum;
                viewport_height.min = new_optimum;
                viewport_height.max = new_optimum;
            }
            else
            {
                if (!content_height_minimum.getIsAuto(this))
                {
                    int vp_min = content_height_minimum.getMps(this);
                    viewport_height.min = vp_min;
                    viewport_height.optimum = Math.Max(viewport_height.min, viewport_height.optimum);
                }

                if (!content_height_maximum.getIsAuto(this))
                {
                    int vp_max = content_height_maximum.getMps(this);
                    viewport_height.max = vp_max;
                    viewport_height.optimum = Math.Min(viewport_height.max, viewport_height.optimum);
                }
            }
        }

        /// <summary>
        /// Same rules as applyViewportHeightConstraints, applied to the viewport width from
        /// inline-progression-dimension.
        /// </summary>
        private void applyViewportWidthConstraints(SizingMPS viewport_width)
        {
            Property content_width = @get(Ids.INLINE_PROGRESSION_DIMENSION);
            Property content_width_optimum = content_width.@get(Ids.OPTIMUM);
            Property content_width_minimum = content_width.@get(Ids.MINIMUM);
            Property content_width_maximum = content_width.@get(Ids.MAXIMUM);
            if (!content_width_optimum.getIsAuto(this))
            {
                int new_optimum = content_width_optimum.getMps(this);
                viewport_width.optimum = new_optimum;
                viewport_width.min = new_optimum;
                viewport_width.max = new_optimum;
            }
            else
            {
                if (!content_width_minimum.getIsAuto(this))
                {
                    int vp_min = content_width_minimum.getMps(this);
                    viewport_width.min = vp_min;
                    viewport_width.optimum = Math.Max(viewport_width.min, viewport_width.optimum);
                }

                if (!content_width_maximum.getIsAuto(this))
                {
                    int vp_max = content_width_maximum.getMps(this);
                    viewport_width.max = vp_max;
                    viewport_width.optimum = Math.Min(viewport_width.max, viewport_width.optimum);
                }
            }
        }

        private void applyImageHeightConstraints(SizingMPS_Height viewport_height, SizingMPS_Height image_height,
            SizingMPS image_width, bool uniform)
        {
            /*
                One reason that the rounding of the scaled image width and height are OK
                here is that it is assumed that this exact calculation will happen only
                in the case that the aspect ratio is uniform. That assures that the
                inverse of the multiplier here is also an integer, and that all the
                rounding here will work out OK.
            */
            Property content_height = @get(Ids.CONTENT_HEIGHT);
            // An auto content-height leaves the image height as calculateWidth set it.
            if (content_height.getIsAuto(this)) return;
            if (content_height.getIsAScalingConstant())
            {
                string s = content_height.getSpecifiedWithUnits();
                // scale-to-fit sets the image height to the viewport optimum whether that means
                // growing or shrinking.
                if (ScalingConstants.SCALE_TO_FIT.Equals(s))
                {
                    image_height.optimum = viewport_height.optimum;
                    int new_height = viewport_height.optimum;
                    changeImageHeightRetainingAspect(image_height, image_width, new_height, uniform);
                }
                else if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(s))
                {
                    // scale-down-to-fit caps the image max at the viewport optimum and takes the
                    // smaller of the current height and the viewport max.
                    image_height.max = Math.Min(image_height.max, viewport_height.optimum);
                    int new_height = Math.Min(image_height.optimum, viewport_height.max);
                    changeImageHeightRetainingAspect(image_height, image_width, new_height, uniform);
                }
                else if (ScalingConstants.SCALE_UP_TO_FIT.Equals(s))
                {
                    // scale-up-to-fit raises the image min to the viewport optimum and takes the
                    // larger of the current height and the viewport min.
                    image_height.min = Math.Max(image_height.min, viewport_height.optimum);
                    int new_height = Math.Max(image_height.optimum, viewport_height.min);
                    changeImageHeightRetainingAspect(image_height, image_width, new_height, uniform);
                }
            }
            else
            {
                // A length or percentage is resolved by getMps with the intrinsic raw height
                // passed as the second argument.
                int new_height = content_height.getMps(this, image_height.raw_value);
                changeImageHeightRetainingAspect(image_height, image_width, new_height, uniform);
            }
        }

        /// <summary>
        /// Sets the image width optimum and, when scaling is uniform, divides min, optimum and max
        /// by the intrinsic aspect ratio to get the heights. Example: raw 400x200 gives ratio 2.0,
        /// so a new width of 300 gives a height of 150, truncated by the int cast.
        /// </summary>
        private void changeImageWidthRetainingAspect
        (
            SizingMPS image_width,
            SizingMPS_Height image_height,
            int new_width,
            bool uniform
        )
        {
            image_width.optimum = new_width;
            if (uniform)
            {
                float aspectRatio = getAspectRatio(image_width, image_height);
                // A zero ratio comes only from a zero raw width; dividing by it would be
                // undefined, so the height is left unchanged.
                if (aspectRatio == 0.0f) return;
                image_height.optimum = (int)(image_width.optimum / aspectRatio);
                image_height.min = (int)(image_width.min / aspectRatio);
                image_height.max = (int)(image_width.max / aspectRatio);
            }
        }

        /// <summary>
        /// Mirror of changeImageWidthRetainingAspect: sets the height optimum and, when uniform,
        /// multiplies by the ratio to get the widths. Example: raw 400x200 and a new height of 100
        /// give a width of 200.
        /// </summary>
        private void changeImageHeightRetainingAspect
        (
            SizingMPS_Height image_height,
            SizingMPS image_width,
            int new_height,
            bool uniform
        )
        {
            image_height.optimum = new_height;
            if (uniform)
            {
                float aspectRatio = getAspectRatio(image_width, image_height);
                if (aspectRatio == 0.0f) return;
                image_width.optimum = (int)(image_height.optimum * aspectRatio);
                image_width.min = (int)(image_height.min * aspectRatio);
                image_width.max = (int)(image_height.max * aspectRatio);
            }
        }

        private void applyImageWidthConstraints(SizingMPS viewport_width, SizingMPS image_width, SizingMPS_Height image_height,
            bool uniform)
        {
            /*see applyImageHeightConstraints re the rounding here */
            Property content_width = @get(Ids.CONTENT_WIDTH);
            // As for height, an auto content-width keeps the current width.
            if (content_width.getIsAuto(this)) return;
            if (content_width.getIsAScalingConstant())
            {
                string s = content_width.getSpecifiedWithUnits();
                if (ScalingConstants.SCALE_TO_FIT.Equals(s))
                {
                    // scale-to-fit takes the viewport optimum width directly.
                    changeImageWidthRetainingAspect(image_width, image_height, viewport_width.optimum, uniform);
                }
                else if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(s))
                {
                    // scale-down-to-fit changes the width only when the capped target is below the
                    // current optimum, so an image that already fits keeps its intrinsic width.
                    int new_width = Math.Min(image_width.max, viewport_width.optimum);
                    if (new_width < image_width.optimum)
                    {
                        new_width = Math.Min(image_width.optimum, viewport_width.max);
                        changeImageWidthRetainingAspect(image_width, image_height, new_width, uniform);
                    }
                }
                else if (ScalingConstants.SCALE_UP_TO_FIT.Equals(s))
                {
                    // scale-up-to-fit raises the min to the viewport optimum and grows the width
                    // to at least the viewport min.
                    image_width.min = Math.Max(image_width.min, viewport_width.optimum);
                    int new_width = Math.Max(image_width.optimum, viewport_width.min);
                    changeImageWidthRetainingAspect(image_width, image_height, new_width, uniform);
                }
            }
            else
            {
                // For an explicit width, setAll applies the resolved value to the image width
                // fields before the height is derived from it.
                int new_width = content_width.getMps(this, image_width.raw_value);
                image_width.setAll(new_width);
                changeImageWidthRetainingAspect(image_width, image_height, new_width, uniform);
            }
        }

        /// <summary>
        /// Ratio is width over height from the intrinsic raw values, not the current optimums, so
        /// repeated rescaling does not pile up rounding error. A zero raw height gives 1.0, and a
        /// zero raw width gives 0, which callers treat as "don't scale".
        /// </summary>
        private float getAspectRatio(SizingMPS image_width, SizingMPS_Height image_height)
        {
            float aspectRatio = 1.0f;
            if (image_height.raw_value != 0)
            {
                aspectRatio = image_width.raw_value / (float)image_height.raw_value;
            }

            return aspectRatio;
        }

        /// <summary>
        /// Derives width min, optimum and max from the height using the intrinsic ratio, for
        /// uniform scaling where only content-height was specified.
        /// </summary>
        private void scaleImageWidthFromHeight(SizingMPS image_width, SizingMPS_Height image_height)
        {
            float aspectRatio = getAspectRatio(image_width, image_height);
            if (aspectRatio == 0.0f) return;
            image_width.optimum = (int)(image_height.optimum * aspectRatio);
            image_width.min = (int)(image_height.min * aspectRatio);
            image_width.max = (int)(image_height.max * aspectRatio);
        }

        /// <summary>
        /// Derives height min, optimum and max from the width, for uniform scaling where only
        /// content-width was specified.
        /// </summary>
        private void scaleImageHeightFromWidth(SizingMPS image_width, SizingMPS_Height image_height)
        {
            float aspectRatio = getAspectRatio(image_width, image_height);
            if (aspectRatio == 0.0f) return;
            image_height.optimum = (int)(image_width.optimum / aspectRatio);
            image_height.min = (int)(image_width.min / aspectRatio);
            image_height.max = (int)(image_width.max / aspectRatio);
        }

        /// <summary>
        /// True only when the specified content size ends in "%"; such a value is re-applied after
        /// the viewport limits are final.
        /// </summary>
        private bool getDependsOnViewportSize(Property content_width)
        {
            string s = content_width.getSpecifiedWithUnits();
            if (StringHelper.endsWidth(s, "%"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the whole sizing pass, in this order: intrinsic size, ancestor and region limits,
        /// property constraints, re-application of percentages, uniform aspect fix-up, auto
        /// viewport sizes, max re-checks, and finally storing the results. It does not use
        /// previousOnLine.
        /// </summary>
        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
            SizingMPS viewport_width = new(); // the one we are aiming for width-wise
            SizingMPS_Height viewport_height = new(); // the one we are aiming for height-wise
            SizingMPS image_width = new(); // the original variables for the image
            SizingMPS_Height image_height = new(); // the original variables for the image
            // computeDimensions must run before the size getters so that they return this
            // element's values; both raw_value and optimum start at the intrinsic size.
            _image.computeDimensions(rc, this);
            image_width.optimum = _image.getWidthMps();
            image_width.raw_value = _image.getWidthMps();
            image_height.optimum = _image.getHeightMps();
            image_height.raw_value = _image.getHeightMps();

            // The viewport starts at the image size and is only ever reduced by the ancestor and
            // region limits below.
            viewport_width.optimum = image_width.optimum;
            viewport_height.optimum = image_height.optimum;

            ObjectWithAttributes o = this;
            // Climbs to the first ancestor with a positive content width and caps the viewport
            // width by it. Example: image width 500 and parent content_ipd 300 give 300. If the
            // result is still 0, because the image width is 0, the climb continues to higher
            // ancestors.
            while (true)
            {
                o = o.getParent();
                if (o == null) break;
                if (o.content_ipd > 0)
                {
                    viewport_width.optimum = Math.Min(viewport_width.optimum, o.content_ipd);
                    if (viewport_width.optimum > 0) break;
                }
            }

            // With no containing region the viewport height stays at the intrinsic image height.
            FORegion fo_region = getContainingRegion();
            if (fo_region != null)
            {
                int fo_region_height = fo_region.content_block_progression_dimension;
                int bp_adjustments = 0;
                // Starts from the region's content height and subtracts each ancestor's block
                // border and padding up to the region. The first ancestor with a positive explicit
                // block-progression-dimension replaces the running value with its height minus all
                // border and padding collected so far. Example: region 1000, parent padding 20,
                // grandparent height 400 with padding 10 gives 400 - 30 = 370.
                for (ObjectWithAttributes o2 = getParent(); o2 != null && (!(o2 is FORegion)); o2 = o2.getParent())
                {
                    bp_adjustments += o2.getBorderAndPaddingBlock();
                    fo_region_height -= o2.getBorderAndPaddingBlock();
                    if (o2.GetHasProperty(Ids.BLOCK_PROGRESSION_DIMENSION))
                    {
                        BlockProgressionDimensionProperty fo_height = (BlockProgressionDimensionProperty)o2.@get(Ids.BLOCK_PROGRESSION_DIMENSION);
                        Property fo_height_optimum = fo_height.@get(Ids.OPTIMUM);
                        if (!fo_height_optimum.getIsAuto(o2))
                        {
                            int adjusted = fo_height_optimum.getMps(o2);
                            if (adjusted > 0)
                            {
                                adjusted -= bp_adjustments;
                                fo_region_height = adjusted;
                                break;
                            }
                        }
                    }
                }

                viewport_height.optimum = Math.Min(viewport_height.optimum, fo_region_height);
            }


            // Only the exact scaling value "uniform" keeps the aspect ratio; any other value
            // scales width and height independently.
            string content_type = @get(Ids.SCALING).getSpecifiedWithUnits();
            bool uniform = "uniform".Equals(content_type);
            Property content_width = @get(Ids.CONTENT_WIDTH);
            Property content_height = @get(Ids.CONTENT_HEIGHT);

            // viewport width constraints
            Property content_width_optimum = @get(Ids.INLINE_PROGRESSION_DIMENSION).@get(Ids.OPTIMUM);
            Property content_width_maximum = @get(Ids.INLINE_PROGRESSION_DIMENSION).@get(Ids.MAXIMUM);
            Property content_width_minimum = @get(Ids.INLINE_PROGRESSION_DIMENSION).@get(Ids.MINIMUM);

            // viewport height constraints
            Property content_height_optimum = @get(Ids.BLOCK_PROGRESSION_DIMENSION).@get(Ids.OPTIMUM);
            Property content_height_minimum = @get(Ids.BLOCK_PROGRESSION_DIMENSION).@get(Ids.MINIMUM);
            Property content_height_maximum = @get(Ids.BLOCK_PROGRESSION_DIMENSION).@get(Ids.MAXIMUM);
            // Scaling constants measure the image against the viewport, so the viewport must be
            // final before the image is sized. An explicit content height sizes the image first,
            // and the viewport constraints are applied afterwards.
            if (content_height.getIsAScalingConstant())
            {
                applyViewportHeightConstraints(viewport_height);
                applyImageHeightConstraints(viewport_height, image_height, image_width, uniform);
            }
            else
            {
                applyImageHeightConstraints(viewport_height, image_height, image_width, uniform);
                applyViewportHeightConstraints(viewport_height);
            }

            if (content_width.getIsAScalingConstant())
            {
                applyViewportWidthConstraints(viewport_width);
                applyImageWidthConstraints(viewport_width, image_width, image_height, uniform);
            }
            else
            {
                applyImageWidthConstraints(viewport_width, image_width, image_height, uniform);
                applyViewportWidthConstraints(viewport_width);
            }


            /*
                we may need to go back to square one if the maximum width or height were established after dependent
                values were applied to img and the viewport...
            */
            if ((viewport_width.max < image_width.optimum))
            {
                if (getDependsOnViewportSize(content_width))
                {
                    applyImageWidthConstraints(viewport_width, image_width, image_height, uniform);
                }
            }

            if ((viewport_height.max < image_height.optimum))
            {
                if (getDependsOnViewportSize(content_height))
                {
                    applyImageHeightConstraints(viewport_height, image_height, image_width, uniform);
                }
            }

            // Where only one dimension was given, uniform scaling derives the other from it so the
            // image is not distorted. When both or neither are given, nothing is derived here.
            if (uniform)
            {
                if (content_width.getIsAuto(this) && (false == content_height.getIsAuto(this)))
                {
                    /*set the width according to the height*/
                    scaleImageWidthFromHeight(image_width, image_height);
                }

                if (false == content_width.getIsAuto(this) && content_height.getIsAuto(this))
                {
                    /*set the height according to the width*/
                    scaleImageHeightFromWidth(image_width, image_height);
                }
            }

            /*
                these autos (idea from http://www.w3.org/TR/2001/WD-SVG-20010719/extend.html#ExternalResourcesSection)
            */
            if (content_height_optimum.getIsAuto(this))
            {
                viewport_height.optimum = Math.Min(viewport_height.max, image_height.optimum);
            }

            if (content_width_optimum.getIsAuto(this))
            {
                viewport_width.optimum = Math.Min(viewport_width.max, image_width.optimum);
            }

            // For scale-down-to-fit or scale-to-fit, an image still taller than an explicit
            // maximum height is fitted again against the updated viewport.
            if (false == content_height_maximum.getIsAuto(this))
            {
                /*The largest size that, up to the min and max constraints (if any), will preserve the content's intrinsic aspect ratio is the initial value. If the height is too large for the viewport, the image is scaled to fit at the smaller of the height constraints and the aspect ratio is preserved.*/
                if (content_height.getIsAScalingConstant())
                {
                    string s = content_height.getSpecifiedWithUnits();
                    if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(s) ||
                            ScalingConstants.SCALE_TO_FIT.Equals(s))
                    {
                        if (content_height_maximum.getMps(this) < image_height.optimum)
                        {
                            applyImageHeightConstraints(viewport_height, image_height, image_width, uniform);
                        }
                    }
                }
            }

            // Same re-fit for width, against an explicit maximum inline-progression-dimension.
            if (false == content_width_maximum.getIsAuto(this))
            {
                //see above
                if (content_width.getIsAScalingConstant())
                {
                    string s = content_width.getSpecifiedWithUnits();
                    if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(s) ||
                            ScalingConstants.SCALE_TO_FIT.Equals(s))
                    {
                        if (content_width_maximum.getMps(this) < image_width.optimum)
                        {
                            applyImageWidthConstraints(viewport_width, image_width, image_height, uniform);
                        }
                    }
                }
            }

            // like so we get http://www.w3.org/TR/SVG11/render.html#ScalingAnImageToFitAViewport
            _image_height_scaled = image_height.optimum;
            _image_width_scaled = image_width.optimum;
            _image_height_unscaled = image_height.raw_value;
            _image_width_unscaled = image_width.raw_value;

            content_block_progression_dimension = viewport_height.optimum;
            content_ipd = viewport_width.optimum;
            allocation_ipd = content_ipd + getBorderAndPaddingInline();
            allocation_block_progression_dimension = content_block_progression_dimension + getBorderAndPaddingBlock();
        }

        /// <summary>
        /// Works out the image offsets from the free space between the content box and the scaled
        /// image; no free space leaves both offsets at 0. Example: allocation 300, inline border
        /// and padding 20 and image 200 give 80 free, so center is 40 and end or right is 80. Any
        /// other alignment keeps 0.
        /// </summary>
        public override void OnRepositioned(int old_allocation_offset_start_edge, int old_allocation_offset_before_edge)
        {
            int x_free = allocation_ipd - _image_width_scaled - getBorderAndPaddingInline();
            int y_free = allocation_block_progression_dimension - _image_height_scaled - getBorderAndPaddingBlock();
            content_offset_left_edge = getBorderAndPaddingStart();
            content_offset_top_edge = getBorderAndPaddingBefore();
            image_offset_before_edge = 0;
            image_offset_start_edge = 0;
            if (x_free > 0)
            {
                string horizontal_alignment = getTextAlignConsideringWritingMode();
                if ("center".Equals(horizontal_alignment))
                {
                    image_offset_start_edge += (x_free / 2);
                }
                else if ("end".Equals(horizontal_alignment) ||
                            "right".Equals(horizontal_alignment))
                {
                    image_offset_start_edge += x_free;
                }
            }

            if (y_free > 0)
            {
                // display-align gives the vertical placement; "center" splits the free space and
                // "after" or "bottom" puts all of it before the image.
                string vertical_alignment = @get(Ids.DISPLAY_ALIGN).getString(this);
                if ("center".Equals(vertical_alignment))
                {
                    image_offset_before_edge += (y_free / 2);
                }
                else if (("after".Equals(vertical_alignment) ||
                            "bottom".Equals(vertical_alignment)))
                {
                    image_offset_before_edge += y_free;
                }
            }
        }

        /*
            Because the image scaled width contains borders and padding
        */
        private void adjustImageScaleWidthForBorders()
        {
            // Used after reduceWidthTo sets the scaled width to the full allocation, so the image
            // width excludes inline border and padding.
            _image_width_scaled -= getBorderAndPaddingInline();
        }

        /// <summary>
        /// A mask with no image is logged as a warning rather than thrown.
        /// </summary>
        public void setColorMask(ImageMask mask)
        {
            if (_image != null)
            {
                _image.setColorMask(mask);
            }
            else
            {
                Logger.getLogger().warning("failed to set mask, image is null");
            }
        }

        /// <summary>
        /// Returns the stored allocation without resizing; calculateWidth or reduceWidthTo must
        /// have set it.
        /// </summary>
        public override int recalculateWidth()
        {
            return allocation_ipd;
        }

        public int getScaledHeight()
        {
            return _image_height_scaled;
        }

        /// <summary>
        /// Uses an explicit minimum block-progression-dimension or else the scaled image height,
        /// adds block border and padding, then caps it at the parent region's content height minus
        /// those borders. A zero region height means no cap. Example: image 500, borders 10, region
        /// 400 give min(510, 390) = 390.
        /// </summary>
        public override int recalculateBlockProgressionDimension()
        {
            // Will return the *computed* BPD
            Property height = @get(Ids.BLOCK_PROGRESSION_DIMENSION).@get(Ids.MINIMUM);

            if (!height.getIsAuto(this))
            {
                allocation_block_progression_dimension = height.getMps(this);
            }
            else
            {
                allocation_block_progression_dimension = _image_height_scaled;
            }

            int borders = getBorderAndPaddingBlock();
            allocation_block_progression_dimension += borders;
            ObjectWithAttributes parent_region = getParentRegion();
            int height_of_page_margin_area = parent_region.content_block_progression_dimension;
            height_of_page_margin_area -= borders;

            if (height_of_page_margin_area != 0)
            {
                allocation_block_progression_dimension = Math.Min(allocation_block_progression_dimension,
                                                                  height_of_page_margin_area);
            }

            return allocation_block_progression_dimension;
        }

        /// <summary>
        /// Returns the allocation height last stored, without recomputing it.
        /// </summary>
        public int recalculateBlockProgressionDimension2()
        {
            return allocation_block_progression_dimension;
        }

        /// <summary>
        /// Ratio of the current scaled size; 0 when the scaled height is not positive, which sends
        /// reduceWidthTo to its fallbacks.
        /// </summary>
        private float getScaledAspectRatio()
        {
            float aspect_ratio = 0.0f;

            if (_image_height_scaled > 0)
                aspect_ratio = _image_width_scaled / (float)_image_height_scaled;
            return aspect_ratio;
        }

        /// <summary>
        /// Shrinks the graphic to an allocation of mps while keeping its proportions. The ratio is
        /// read before the width changes, so it reflects the earlier scaled shape. Example: scaled
        /// 400x200, mps 220 and border and padding 20 give a width of 200 and a height of 100. The
        /// force argument is not read.
        /// </summary>
        public void reduceWidthTo(int mps, bool force)
        {
            double aspect_ratio = getScaledAspectRatio();
            allocation_ipd = mps;
            _image_width_scaled = mps;
            adjustImageScaleWidthForBorders();
            if (aspect_ratio == 0)
            {
                // Fallbacks for the ratio: first the image's own ratio, then the intrinsic
                // unscaled size; if all are 0, the height is left as it was.
                aspect_ratio = _image.getAspectRatio();
            }

            if (aspect_ratio == 0)
            {
                if (_image_height_unscaled != 0)
                {
                    aspect_ratio = _image_width_unscaled / (double)_image_height_unscaled;
                }
            }

            if (aspect_ratio != 0)
                _image_height_scaled = (int)(_image_width_scaled / aspect_ratio);
        }

        /// <summary>
        /// Adds a placement record only when an annotation is given; it spans the allocation width
        /// and content height at the stored link transform.
        /// </summary>
        public override void generatePlacementRecords(RenderingContext rc, Annotation anno)
        {
            if (anno != null)
            {
                PlacementRecord placement = new();
                placement.localSpaceBeforeOffset = 0;
                placement.setLocalSpaceStartOffset(0);
                /*uses 12pt space because no other info */
                placement.setCachedFontSize(12);
                placement.setWidth(allocation_ipd);
                placement.setTransform(getLinkPlacementTransform());
                placement.setHeight(content_block_progression_dimension);
                anno.addPlacementRecord(placement);
            }
        }

        /// <summary>
        /// A new writer is created on each call; it is what renders this graphic to PDF.
        /// </summary>
        public override IPDFWriter getWriter()
        {
            return new PDFFOExternalGraphicWriter();
        }

        /// <summary>
        /// Auto-width probing returns early when checkForSpecifiedWidths fills the data; otherwise
        /// it runs the full calculateWidth, which also sets this element's sizes as a side effect,
        /// and reports the allocation width.
        /// </summary>
        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
        {
            AutoData ad = new();
            if (checkForSpecifiedWidths(ad))
            {
                return ad;
            }

            calculateWidth(rc, null);
            ad.all_words_mps = allocation_ipd;
            return ad;
        }

        /// <summary>
        /// Block-progression-dimension is honoured on this inline element, unlike text.
        /// </summary>
        public override bool getHeightPropertyAppliesToThisElement()
        {
            return true;
        }

        public int getImageWidthScaled() { return _image_width_scaled; }
        public int getImageHeightScaled() { return _image_height_scaled; }
        public int getImageWidthUnscaled() { return _image_width_unscaled; }
        public int getImageHeightUnscaled() { return _image_height_unscaled; }

        /// <summary>
        /// Neither keep-with-next nor keep-with-previous is asked for by a graphic, so breaks may
        /// fall on either side of it.
        /// </summary>
        public override bool getNaturalLanguageBreaksKeepWithNext()
        {
            return false;
        }

        public override bool getNaturalLanguageBreaksKeepWithPrev()
        {
            return false;
        }
    }
}
