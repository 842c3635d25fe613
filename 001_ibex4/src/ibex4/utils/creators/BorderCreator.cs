/*
 * Turns the border properties of one formatted object into filled and stroked PointPath commands,
 * appended to a shared segment list in the object's own coordinates, with 0,0 at its top-left
 * corner and y decreasing toward the bottom. createBorders picks the styles and colours for the
 * column slice being rendered, trims the side widths, builds a Corners record of outer, inner and
 * middle edges and hands it to drawBorders. Rounded corners make drawBorderAsSingleCurve stroke
 * the whole outline first, and each side is then drawn by a style-specific method, with SOLID
 * sides going to abstract methods that subclasses implement. drawBorders sets
 * _effective_clip_offset before any side is drawn, so the protected clip offset helpers give
 * meaningful values only from then on.
 */
using System;
using ibex4.collections;
using ibex4.color;
using ibex4.constants;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils.curves;

namespace ibex4.utils.creators
{
    /// <summary>
    /// Subclasses supply only the SOLID drawers and the clip expansion; every other style is drawn
    /// here. Paths land in the segment list in the order they are started, since each is appended
    /// as soon as it is created.
    /// </summary>
    internal abstract class BorderCreator : DecorationCreator
    {

        /// <summary>
        /// Added to the largest side width to form _effective_clip_offset in drawBorders.
        /// </summary>
        protected abstract int getClipRegionExpansion();

        /// <summary>
        /// The solid drawers receive the finished Corners; only the left one also gets the area
        /// stack, and the top and bottom ones get the column being rendered, for objects spanning
        /// several columns.
        /// </summary>
        protected abstract void drawLeftBorderSolid(ibex4.renderer.RenderingContext rc, ibex4.collections.AreaStack stack, Corners corners, FOColour color);

        protected abstract void drawRightBorderSolid(ibex4.renderer.RenderingContext rc, Corners corners, FOColour color);

        protected abstract void drawTopBorderSolid(ibex4.renderer.RenderingContext rc, Corners corners, FOColour color, int column_number_to_render);

        protected abstract void drawBottomBorderSolid(ibex4.renderer.RenderingContext rc, Corners corners, FOColour color, int column_number_to_render);




        /// <summary>
        /// With a null source no borders are read; block is the list that every path this creator
        /// starts is appended to.
        /// </summary>
        public BorderCreator(ibex4.renderer.RenderingContext rc, ibex4.logical.ObjectWithAttributes source, SegmentListWrapper block)
        {
            _rc = rc;
            _source = source;
            if (_source != null)
            {
                _borders = _source.getBorders();
            }
            _border_block = block;
        }

        /// <summary>
        /// The path is appended to the border block before anything is drawn into it, so block
        /// order follows start order; this overload also sets the pen width.
        /// </summary>
        protected ibex4.logical.PointPath startNewPath(int width)
        {
            PointPath path = new PointPath(_rc);
            _border_block.push_back(path);
            path.setWidth(width);
            return path;
        }

        /// <summary>
        /// No width is set here; the DOUBLE and dashed drawers set their own.
        /// </summary>
        protected ibex4.logical.PointPath startNewPath()
        {
            PointPath path = new PointPath(_rc);
            _border_block.push_back(path);
            return path;
        }
            

        /// <summary>
        /// Draws only the slice of the border that falls in column_number_to_render, for an object
        /// covering the first to last column given. Nothing is drawn when
        /// calculateRotatedBorderWidths reports no width, and interior slices of a spanning object
        /// get no vertical edges.
        /// </summary>
        public void createBorders(ibex4.renderer.RenderingContext rc, ibex4.collections.AreaStack stack, ibex4.logical.ObjectWithAttributes priority_source, int column_number_of_first_column_covered, int column_number_of_last_column_covered, int column_number_to_render)
        {
            bool is_first_column_of_object_crossed = column_number_to_render == column_number_of_first_column_covered;
            bool is_last_column_of_object_crossed = column_number_to_render == column_number_of_last_column_covered;

            // Zero-based position of the rendered column inside the object, used to look up
            // per-column styles and colours; covering columns 2 to 4 and rendering column 3 gives
            // 1.
            _column_offset_within_cell_left = column_number_to_render - column_number_of_first_column_covered;
            _column_offset_within_cell_right = _column_offset_within_cell_left;

            // The side widths read from here on are those in place after this call.
            bool has_width = calculateRotatedBorderWidths();
            if (!has_width)
            {
                return;
            }

            // Slices after the first lose the left edge and slices before the last lose the right
            // edge; a single-column object keeps both.
            if (!is_first_column_of_object_crossed)
            {
                _left_width = 0;
            }
            if (!is_last_column_of_object_crossed)
            {
                _right_width = 0;
            }
        
            // Before and after give the top and bottom, start and end give the left and right; the
            // right lookups use the right offset, which holds the same value as the left.
            border_style top_style = _borders.getStyleBefore(_column_offset_within_cell_left);
            border_style bottom_style = _borders.getStyleAfter(_column_offset_within_cell_left);
            ibex4.constants.border_style left_style = _borders.getStyleStart(_column_offset_within_cell_left);
            ibex4.constants.border_style right_style = _borders.getStyleEnd(_column_offset_within_cell_right);
            FOColour top_color = _borders.getColorBefore(_column_offset_within_cell_left);
            FOColour bottom_color = _borders.getColorAfter(_column_offset_within_cell_left);
            FOColour left_color = _borders.getColorStart(_column_offset_within_cell_left);
            FOColour right_color = _borders.getColorEnd(_column_offset_within_cell_right);


            Corners corners = new Corners();

            // calculate the xy position in the COORDINATE system of the containing area
            // for the corners of this border

            // 0,0 is the top left-hand corner of the containing area.
            int offset_left = 0;
            int offset_right = 0;

            // if this is a table cell which spans more than one column
            // then we need an offset.

            if (_source is FOTableCell)
            {
                FOTableCell tableCell = (FOTableCell)_source;
                // A multi-column cell's slice starts after the widths of the covered columns left
                // of the rendered one and ends before the widths of those to its right.
                if (tableCell.getColspan() > 1)
                {
                    FOTable table = tableCell.getContainingTable();
                    if (table != null)
                    {
                        int[] colWidths = table.getColWidths();
                        // with separate borders the cell is narrower than its columns by the separation, half at each end
                        int half_separation = ibex4.utils.helpers.SeparationHelper.getIsSeparate(table) ? ibex4.utils.helpers.SeparationHelper.getInlineProgressionDimension(table) / 2 : 0;

                        if (colWidths != null)
                        {
                            // Example: a cell covering columns 2 to 4 rendered at column 3, with
                            // widths 2000, 3000 and 4000 for them and a half separation of 100,
                            // gets offset_left 2000 - 100 = 1900 and offset_right 4000 - 100 =
                            // 3900, so the slice spans 1900 to allocation_ipd - 3900.
                            for (int i = column_number_of_first_column_covered; i < column_number_to_render; i++)
                            {
                                // Column numbers outside the width array are skipped rather than
                                // indexed.
                                if (i >= 0 && i < colWidths.Length)
                                {
                                    offset_left += colWidths[i];
                                }
                            }

                            for (int i = column_number_to_render + 1; i <= column_number_of_last_column_covered; i++)
                            {
                                if (i >= 0 && i < colWidths.Length)
                                {
                                    offset_right += colWidths[i];
                                }
                            }
                            // Clamping at 0 keeps a neighbour column narrower than half the
                            // separation from pushing the edge outward.
                            offset_left = Math.Max(0, offset_left - half_separation);
                            offset_right = Math.Max(0, offset_right - half_separation);
                        }
                    }
                }
            }

            // Outer edges come from the allocation rectangle; y runs down from 0, so the bottom is
            // negative. Example: 10000 wide and 5000 deep gives left 0, right 10000, top 0, bottom
            // -5000.
            corners.outer_left = 0 + offset_left;
            corners.outer_top = 0;
            corners.outer_right = _source.allocation_ipd - offset_right;
            corners.outer_bottom = corners.outer_top - _source.allocation_block_progression_dimension;


            // Inner edges move inward by each side's width: with left 1000 and top 500 in the
            // example above, inner left is 1000 and inner top -500. A side trimmed to 0 keeps its
            // inner edge on its outer edge.
            corners.inner_left = corners.outer_left + _left_width;
            corners.inner_right = corners.outer_right - _right_width;
            corners.inner_top = corners.outer_top - _top_width;
            corners.inner_bottom = corners.outer_bottom + _bottom_width;

            if (_source != null)
            {
                // Radii come from the source's radius properties resolved through getMps; any
                // non-zero radius switches drawBorders to the single-curve outline.
                corners.radius_top_left = _source.get(Ids.IBEX_RADIUS_TOP_LEFT).getMps(_source);
                corners.radius_top_right = _source.get(Ids.IBEX_RADIUS_TOP_RIGHT).getMps(_source);
                corners.radius_bottom_left = _source.get(Ids.IBEX_RADIUS_BOTTOM_LEFT).getMps(_source);
                corners.radius_bottom_right = _source.get(Ids.IBEX_RADIUS_BOTTOM_RIGHT).getMps(_source);
            }

            // Middle edges lie halfway across each band, truncated by integer division: a left
            // width of 1001 gives a middle left of 500.
            corners.middle_left = corners.outer_left + (corners.inner_left - corners.outer_left) / 2;
            corners.middle_right = corners.inner_right + (corners.outer_right - corners.inner_right) / 2;
            corners.middle_top = corners.inner_top + (corners.outer_top - corners.inner_top) / 2;
            corners.middle_bottom = corners.outer_bottom + (corners.inner_bottom - corners.outer_bottom) / 2;


            drawBorders(rc, stack, corners, top_style, bottom_style, right_style, left_style, top_color, bottom_color, right_color, left_color, column_number_to_render);

        }

        /// <summary>
        /// With a rounded corner the whole outline is stroked first, and a side is then drawn again
        /// on its own only when its style is not SOLID; without rounding every side with a positive
        /// width goes to its style drawer. Sides are drawn left, right, top, bottom.
        /// </summary>
        private void drawBorders(ibex4.renderer.RenderingContext rc, ibex4.collections.AreaStack stack, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color, int column_number_to_render)
        {

            // are we drawing a single curve for all the borders?
            // that's the case if we have curved corners
            bool is_single_curve =
                corners.radius_bottom_left > 0
                || corners.radius_bottom_right > 0
                || corners.radius_top_left > 0
                || corners.radius_top_right > 0;
            if (is_single_curve)
            {
                drawBorderAsSingleCurve(rc, corners, top_style, bottom_style, right_style, left_style,
                    top_color, bottom_color, right_color, left_color);
            }

            // The largest of the four widths sets the base of the clip offset.
            _max_width = Math.Max(_right_width, _left_width);
            _max_width = Math.Max(_max_width, _top_width);
            _max_width = Math.Max(_max_width, _bottom_width);

               

            // Must be set before any side drawer runs, because the clip offset helpers scale it.
            // Example: expansion 200 with a largest width of 1000 gives 1200.
            _effective_clip_offset = getClipRegionExpansion() + _max_width * 1;





            // A zero width, including one trimmed away for a column slice, draws nothing for that
            // side.
            if (_left_width > 0)
            {
                if (!is_single_curve || !(border_style.SOLID == left_style))
                {
                    drawLeftBorder(rc, stack, corners, top_style, bottom_style, right_style, left_style,
                        top_color, bottom_color, right_color, left_color);
                }
            }
            if (_right_width > 0)
            {
                if (!is_single_curve || !(border_style.SOLID == right_style))
                {
                    drawRightBorder(rc, corners, top_style, bottom_style, right_style, left_style,
                        top_color, bottom_color, right_color, left_color);
                }
            }



            if (_top_width > 0)
            {
                if ((!is_single_curve) || !(border_style.SOLID == top_style))
                {
                    drawTopBorder(rc, corners, top_style, bottom_style, right_style, left_style,
                        top_color, bottom_color, right_color, left_color, column_number_to_render);
                }
            }

            if (_bottom_width > 0)
            {
                if ((!is_single_curve) || !(border_style.SOLID == bottom_style))
                {
                    drawBottomBorder(rc, corners, top_style, bottom_style, right_style, left_style,
                        top_color, bottom_color, right_color, left_color, column_number_to_render);
                }
            }
        }

        /// <summary>
        /// 3D styles fill shapes between the outer and inner edges, while DOUBLE, DOTTED and DASHED
        /// stroke lines; SOLID reaches here only when no corner is rounded.
        /// </summary>
        private void drawTopBorder(ibex4.renderer.RenderingContext rc, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color, int column_number_to_render)
        {
            PointPath path = null;
            // The inner top corners, right then left, so the fill outline below goes round the
            // trapezoid in order.
            XY xy1 = new XY(corners.inner_right, corners.inner_top);
            XY xy2 = new XY(corners.inner_left, corners.inner_top);

            // path1 colours the full-width band and path23 the inner half drawn over it for RIDGE
            // and GROOVE; other styles keep the plain colour.
            FOColour path1_fillcolor = top_color;
            FOColour path23_fillcolor = top_color;

            // On the top side OUTSET lightens and INSET darkens; GROOVE darkens the outer band and
            // lightens the inner half, RIDGE does the reverse. The bottom and right sides use the
            // opposite shades, so opposite sides contrast.
            switch (top_style)
            {
                case border_style.OUTSET:
                    path23_fillcolor = path1_fillcolor = top_color.lighter();
                    break;
                case border_style.INSET:
                    path23_fillcolor = path1_fillcolor = top_color.darker();
                    break;
                case border_style.GROOVE:
                    path1_fillcolor = top_color.darker();
                    path23_fillcolor = top_color.lighter();
                    break;
                case border_style.RIDGE:
                    path1_fillcolor = top_color.lighter();
                    path23_fillcolor = top_color.darker();
                break;
            }
            switch (top_style)
            {
                case border_style.OUTSET:
                case border_style.INSET:
                case border_style.GROOVE:
                case border_style.RIDGE:

                    path = startNewPath();
                    // Trapezoid from the outer top edge to the inner top corners; its slanted ends
                    // meet the side borders along the corner diagonals.
                    path.setFillColor(path1_fillcolor)
                    .moveTo(corners.outer_left, corners.outer_top)
                    .lineTo(corners.outer_right, corners.outer_top)
                    .lineTo(xy1)
                    .lineTo(xy2)
                    .closeSubPath()
                    .fill();

                    // The second band runs from the midline to the inner edge and is appended
                    // after the first, so it covers the inner half. Example: outer top 0 and top
                    // width 500 put the midline at -250.
                    if ((top_style == border_style.RIDGE || top_style == border_style.GROOVE))
                    {
                        path = startNewPath();
                        path.setFillColor(path23_fillcolor);
                        XY xy3 = new XY();
                        xy3.ax = corners.outer_left + _left_width / 2;
                        xy3.ay = corners.outer_top - _top_width / 2;
                        XY xy4 = new XY();
                        xy4.ax = corners.outer_right - _right_width / 2;
                        xy4.ay = corners.outer_top - _top_width / 2;

                        path.moveTo(xy3)
                            .lineTo(xy4)
                            .lineTo(corners.inner_right, corners.inner_top)
                            .lineTo(corners.inner_left, corners.inner_top)
                            .closeSubPath()
                            .fill();
                    }
                    break;
                case border_style.none:
                case border_style.hidden:
                    break;
                case border_style.DOUBLE:
                    // Each line is a fraction of the width, truncated to an integer: width 800
                    // with proportion 0.25 gives 200. The outer line is centred 100 below the
                    // outer edge and the inner one 100 above the inner edge, leaving a gap of 400;
                    // the inner line also runs 200 past each inner corner.
                    int doubleW1 = (int)((float)_top_width * rc.Settings.DoubleBorderProportion);
                    startNewPath()
                    .setStrokingColor(rc, top_color)
                    .setWidth(doubleW1)
                    .moveTo(corners.outer_left, corners.outer_top - doubleW1 / 2)
                    .lineTo(corners.outer_right, corners.outer_top - doubleW1 / 2)
                    .stroke()
                    .moveTo(corners.inner_left - doubleW1, corners.inner_top + doubleW1 / 2)
                    .lineTo(corners.inner_right + doubleW1, corners.inner_top + doubleW1 / 2)
                    .stroke();
                    break;
                case border_style.DOTTED:
                case border_style.DASHED:
                    // Both patterns share one stroke along the centre of the band; only the
                    // pattern setter differs.
                    if (border_style.DASHED == top_style)
                    {
                        path = startNewPath();
                        path.setDashed();
                    }
                    else
                    {
                        path = startNewPath();
                        path.setDotted();
                    }
                    // The line spans the full outer width half a border width below the outer
                    // edge, with a pen as wide as the border so it fills the band; its end x is
                    // left plus the absolute width, which equals outer_right when right is not
                    // below left.
                    XY constn1_5 = new XY();
                    constn1_5.ax = corners.outer_left;
                    constn1_5.ay = corners.outer_top - _top_width / 2;
                    XY constn1_6 = new XY();
                    constn1_6.ax = constn1_5.ax + Math.Abs(corners.outer_right - corners.outer_left);
                    constn1_6.ay = constn1_5.ay;

                    path
                    .moveTo(constn1_5)
                    .lineTo(constn1_6)
                    .setStrokingColor(rc, top_color)
                    .setWidth(_top_width)
                    .stroke();

                    break;
                case border_style.SOLID:
                    // SOLID is left to the subclass, which gets the column so spanning cells can
                    // be drawn per slice.
                    drawTopBorderSolid(rc, corners, top_color, column_number_to_render);
                    break;
            }
        }


        /// <summary>
        /// Mirror of the top side: y offsets are added rather than subtracted because the bottom
        /// edge has the lowest y, and the shades are swapped relative to the top.
        /// </summary>
        private void drawBottomBorder(ibex4.renderer.RenderingContext rc, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color, int column_number_to_render)
        {
            PointPath path = null;
            
            XY xy1 = new XY(corners.inner_right, corners.inner_bottom);
            XY xy2 = new XY(corners.inner_left, corners.inner_bottom);

            FOColour path1_fillcolor = bottom_color;
            FOColour path23_fillcolor = bottom_color;

            switch (bottom_style)
            {
                case border_style.OUTSET:
                    path23_fillcolor = path1_fillcolor = bottom_color.darker();
                    break;
                case border_style.INSET:
                    path23_fillcolor = path1_fillcolor = bottom_color.lighter();
                    break;
                case border_style.GROOVE:
                    path23_fillcolor = bottom_color.darker();
                    path1_fillcolor = bottom_color.lighter();
                    break;
                case border_style.RIDGE:
                    path23_fillcolor = bottom_color.lighter();
                    path1_fillcolor = bottom_color.darker();
                    break;
            }

            switch (bottom_style)
            {
                case border_style.INSET:
                case border_style.GROOVE:
                case border_style.OUTSET:
                case border_style.RIDGE:

                    // Trapezoid from the outer bottom edge up to the inner bottom corners.
                    path = startNewPath();
                    path.setFillColor(path1_fillcolor);
                    path.moveTo(corners.outer_left, corners.outer_bottom);
                    path.lineTo(corners.outer_right, corners.outer_bottom);
                    path.lineTo(xy1);
                    path.lineTo(xy2);
                    path.closeSubPath();
                    path.fill();
                    // Inner half band from the midline up to the inner edge; outer bottom -5000
                    // with width 400 puts the midline at -4800.
                    if ((bottom_style == border_style.RIDGE) || (bottom_style == border_style.GROOVE))
                    {
                        path = startNewPath();
                        path.setFillColor(path23_fillcolor);

                        XY xy5 = new XY();
                        xy5.ax = corners.outer_left + _left_width / 2;
                        xy5.ay = corners.outer_bottom + _bottom_width / 2;

                        XY xy6 = new XY();
                        xy6.ax = corners.outer_right - _right_width / 2;
                        xy6.ay = corners.outer_bottom + _bottom_width / 2;

                        path
                            .moveTo(xy5)
                            .lineTo(xy6)
                            .lineTo(corners.inner_right, corners.inner_bottom)
                            .lineTo(corners.inner_left, corners.inner_bottom)
                            .closeSubPath()
                            .fill();
                    }
                    break;
                case border_style.none:
                case border_style.hidden:
                break;
                case border_style.DOUBLE:
                    // Outer line centred w1/2 above the outer bottom edge, inner line w1/2 below
                    // the inner edge, each w1 wide, with the inner one reaching w1 past both
                    // corners.
                    int w1 = (int)((float)_bottom_width * rc.Settings.DoubleBorderProportion);
                    startNewPath()
                    .setStrokingColor(rc, bottom_color)
                    .setWidth(w1)
                    .moveTo(corners.outer_left, corners.outer_bottom + w1 / 2)
                    .lineTo(corners.outer_right, corners.outer_bottom + w1 / 2)
                    .stroke()
                    .moveTo(corners.inner_left - w1, corners.inner_bottom - w1 / 2)
                    .lineTo(corners.inner_right + w1, corners.inner_bottom - w1 / 2)
                    .stroke();

                    break;
                case border_style.DOTTED:
                case border_style.DASHED:
                    if (border_style.DASHED == bottom_style)
                    {
                        path = startNewPath();
                        path.setDashed();
                    }
                    else
                    {
                        path = startNewPath();
                        path.setDotted();
                    }



                    // Centre line of the bottom band across the full outer width.
                    XY constn1_9 = new XY();
                    constn1_9.ax = corners.outer_left;
                    constn1_9.ay = corners.outer_bottom + _bottom_width / 2;
                    XY constn1_10 = new XY();
                    constn1_10.ax = constn1_9.ax + Math.Abs(corners.outer_right - corners.outer_left);
                    constn1_10.ay = constn1_9.ay;

                    path.moveTo(constn1_9)
                    .lineTo(constn1_10)
                    .setStrokingColor(rc, bottom_color)
                    .setWidth(_bottom_width)
                    .stroke();

                    break;

                case border_style.SOLID:
                    drawBottomBorderSolid(rc, corners, bottom_color, column_number_to_render);
                    break;
            }
        }

        /// <summary>
        /// Right-side version: the fills run vertically between the inner right corners and the
        /// outer right edge, and the stroked styles draw vertical lines.
        /// </summary>
        private void drawRightBorder(ibex4.renderer.RenderingContext rc, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color)
        {
            PointPath path = null;
            
            XY xy1 = new XY(corners.inner_right, corners.inner_top);
            XY xy2 = new XY(corners.inner_right, corners.inner_bottom);

            FOColour path1_fillcolor = right_color;
            FOColour path23_fillcolor = right_color;

            switch (right_style)
            {
                case border_style.OUTSET:
                    path23_fillcolor = path1_fillcolor = right_color.darker();
                    break;
                case border_style.INSET:
                    path23_fillcolor = path1_fillcolor = right_color.lighter();
                    break;
                case border_style.GROOVE:
                    path23_fillcolor = right_color.darker();
                    path1_fillcolor = right_color.lighter();
                    break;
                case border_style.RIDGE:
                    path23_fillcolor = right_color.lighter();
                    path1_fillcolor = right_color.darker();
                    break;
            }
            switch (right_style)
            {
                case border_style.INSET:
                case border_style.GROOVE:
                case border_style.OUTSET:
                case border_style.RIDGE:

                    // Trapezoid from the inner top-right corner out to the outer right edge and
                    // back to the inner bottom-right corner.
                    path = startNewPath();
                    path.setFillColor(path1_fillcolor);
                    path.moveTo(xy1);
                    path.lineTo(corners.outer_right, corners.outer_top);
                    path.lineTo(corners.outer_right, corners.outer_bottom);
                    path.lineTo(xy2);
                    path.closeSubPath();
                    path.fill();
                    // Inner half from the inner edge to points on the vertical midline, set in
                    // from the outer corners by half the top and bottom widths.
                    if (right_style == border_style.RIDGE || right_style == border_style.GROOVE)
                    {
                        path = startNewPath();
                        XY xy7 = new XY();
                        xy7.ax = corners.outer_right - _right_width / 2;
                        xy7.ay = corners.outer_top - _top_width / 2;
                        XY xy8 = new XY();
                        xy8.ax = corners.outer_right - _right_width / 2;
                        xy8.ay = corners.outer_bottom + _bottom_width / 2;

                        path.setFillColor(path23_fillcolor)
                        .moveTo(corners.inner_right, corners.inner_top)
                        .lineTo(xy7.ax, xy7.ay)
                        .lineTo(xy8)
                        .lineTo(corners.inner_right, corners.inner_bottom)
                        .closeSubPath()
                        .fill();
                    }
                    break;


                case border_style.none:
                case border_style.hidden:
                    break;
                case border_style.DOUBLE:
                    // Example: right width 600 with proportion 0.25 gives w2 150, so each line is
                    // centred 75 inside an edge. The inner line spans only inner top to inner
                    // bottom, the outer one the full outer height.
                    int w2 = (int)((float)_right_width * rc.Settings.DoubleBorderProportion);
                    startNewPath()
                    .setStrokingColor(rc, right_color)
                    .setWidth(w2)
                    .moveTo(corners.inner_right + w2 / 2, corners.inner_top)
                    .lineTo(corners.inner_right + w2 / 2, corners.inner_bottom)
                    .stroke()
                    .moveTo(corners.outer_right - w2 / 2, corners.outer_top)
                    .lineTo(corners.outer_right - w2 / 2, corners.outer_bottom)
                    .stroke();
                    break;
                case border_style.DOTTED:
                case border_style.DASHED:
                    path = startNewPath();
                    if (border_style.DASHED == right_style)
                    {
                        path.setDashed();
                    }
                    else
                    {
                        path.setDotted();
                    }

                    

                    // Vertical centre line half the width in from the outer right edge, over the
                    // full outer height.
                    XY constn1_14 = new XY();
                    constn1_14.ax = corners.outer_right - _right_width / 2;
                    constn1_14.ay = corners.outer_top;
                    XY constn1_15 = new XY();
                    constn1_15.ax = constn1_14.ax;
                    constn1_15.ay = corners.outer_bottom;

                    path.moveTo(constn1_14)
                    .lineTo(constn1_15)
                    .setStrokingColor(rc, right_color)
                    .setWidth(_right_width)
                    .stroke();

                    break;
                case border_style.SOLID:
                    drawRightBorderSolid(rc, corners, right_color);
                    break;
            }
        }


        /// <summary>
        /// Left-side version, and the only side drawer that passes the area stack on to its solid
        /// variant; shading follows the top side, so OUTSET lightens and INSET darkens.
        /// </summary>
        private void drawLeftBorder(ibex4.renderer.RenderingContext rc, ibex4.collections.AreaStack stack, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color)
        {
            PointPath path = null;
            
            XY xy1 = new XY(corners.inner_left, corners.inner_top);
            XY xy2 = new XY(corners.inner_left, corners.inner_bottom);

            FOColour path1_fillcolor = left_color;
            FOColour path23_fillcolor = left_color;

            switch (left_style)
            {
                case border_style.OUTSET:
                    path23_fillcolor = path1_fillcolor = left_color.lighter();
                    break;
                case border_style.INSET:
                    path23_fillcolor = path1_fillcolor = left_color.darker();
                    break;
                case border_style.GROOVE:
                    path23_fillcolor = left_color.lighter();
                    path1_fillcolor = left_color.darker();
                    break;
                case border_style.RIDGE:
                    path23_fillcolor = left_color.darker();
                    path1_fillcolor = left_color.lighter();
                    break;
            }
            switch (left_style)
            {
                case border_style.INSET:
                case border_style.GROOVE:
                case border_style.OUTSET:
                case border_style.RIDGE:

                    // Trapezoid from the inner top-left corner out to the outer left edge and back
                    // to the inner bottom-left corner.
                    path = startNewPath();
                    path.setFillColor(path1_fillcolor);
                    path.moveTo(xy1);
                    path.lineTo(corners.outer_left, corners.outer_top);
                    path.lineTo(corners.outer_left, corners.outer_bottom);
                    path.lineTo(xy2);
                    path.closeSubPath();
                    path.fill();
                    // Inner half from the inner edge to the vertical midline, set in from the
                    // outer corners by half the top and bottom widths.
                    if (left_style == border_style.RIDGE || left_style == border_style.GROOVE)
                    {
                        path = startNewPath();
                        path.setFillColor(path23_fillcolor);
                        XY xy9 = new XY();
                        xy9.ax = corners.outer_left + _left_width / 2;
                        xy9.ay = corners.outer_top - _top_width / 2;
                        XY xy10 = new XY();
                        xy10.ax = corners.outer_left + _left_width / 2;
                        xy10.ay = corners.outer_bottom + _bottom_width / 2;

                        path.moveTo(corners.inner_left, corners.inner_top)
                        .lineTo(xy9.ax, xy9.ay)
                        .lineTo(xy10)
                        .lineTo(corners.inner_left, corners.inner_bottom)
                        .closeSubPath()
                        .fill();
                    }
                    break;
                case border_style.none:
                case border_style.hidden:
                    break;
                case border_style.DOUBLE:
                    // Inner line centred w/2 left of the inner edge, outer line w/2 right of the
                    // outer edge; only the outer one spans the full outer height.
                    int w = (int)((float)_left_width * rc.Settings.DoubleBorderProportion);
                    startNewPath()
                    .setStrokingColor(rc, left_color)
                    .setWidth(w)
                    .moveTo(corners.inner_left - w / 2, corners.inner_top)
                    .lineTo(corners.inner_left - w / 2, corners.inner_bottom)
                    .stroke()
                    .moveTo(corners.outer_left + w / 2, corners.outer_top)
                    .lineTo(corners.outer_left + w / 2, corners.outer_bottom)
                    .stroke();

                    break;
                case border_style.DOTTED:
                case border_style.DASHED:
                    path = startNewPath();
                    if (border_style.DASHED == left_style)
                    {
                        path.setDashed();
                    }
                    else
                    {
                        path.setDotted();
                    }

                
                    

                    // Centre line half the width in from the outer left edge, over the full outer
                    // height.
                    XY constn1_19 = new XY();
                    constn1_19.ax = corners.outer_left + _left_width / 2;
                    constn1_19.ay = corners.outer_top;
                    XY constn1_20 = new XY();
                    constn1_20.ax = constn1_19.ax;
                    constn1_20.ay = corners.outer_bottom;

                    path.moveTo(constn1_19)
                    .lineTo(constn1_20)
                    .setStrokingColor(rc, left_color)
                    .setWidth(_left_width)
                    .stroke();
                    break;
                case border_style.SOLID:
                    drawLeftBorderSolid(rc, stack, corners, left_color);
                    break;
            }
        }



        /// <summary>
        /// Scales _effective_clip_offset by the ratio of horizontal to vertical border width.
        /// Example: clip offset 1200, vertical 1000, horizontal 500 gives 600. A vertical width of
        /// 0 returns 0 instead of dividing by zero.
        /// </summary>
        protected int getVerticalClipOffset(int vertical_border_width, int horizontal_border_width)
        {
            if (vertical_border_width != 0)
            {
                float vertical_to_horizontal_proportion = (float)horizontal_border_width / (float)vertical_border_width;
                float vertical_clip_offset = (float)_effective_clip_offset * vertical_to_horizontal_proportion;
                return (int)vertical_clip_offset;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Uses the inverse ratio: the same numbers give 1200 * 1000 / 500 = 2400; a horizontal
        /// width of 0 returns 0.
        /// </summary>
        protected int getHorizontalClipOffset(int vertical_border_width, int horizontal_border_width)
        {
            if (horizontal_border_width != 0)
            {
                float horizontal_to_vertical_proportion = (float)(vertical_border_width) / (float)(horizontal_border_width);
                float horizontal_clip_offset = (float)_effective_clip_offset * horizontal_to_vertical_proportion;
                return (int)horizontal_clip_offset;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Strokes the outline clockwise from the top-left: top edge, top-right arc, right edge,
        /// bottom-right arc, bottom edge, bottom-left arc, left edge, top-left arc, each along the
        /// middle of its band. Each piece begins with its own moveTo, so the outline is separate
        /// open pieces, not one closed shape.
        /// </summary>
        private void drawBorderAsSingleCurve(ibex4.renderer.RenderingContext rc, Corners corners, border_style top_style, border_style bottom_style, border_style right_style, border_style left_style, FOColour top_color, FOColour bottom_color, FOColour right_color, FOColour left_color)
        {
            PointPath path = startNewPath();

            // The first pen takes the top width and colour, set even when the top side is skipped.
            int current_width = _top_width;
            FOColour current_color = top_color;

            XY xy1 = new XY();
            XY xy2 = new XY();
            int abs_x;
            BezierResult result = null;

            path
                .setWidth(current_width)
                .setStrokingColor(rc, current_color);

            // A square top-left corner starts at the outer left; a rounded one starts where the
            // top-left arc will end, one radius past the inner left.
            if (_top_width > 0)
            {
                if (corners.radius_top_left == 0)
                {
                    path
                        .moveTo(corners.outer_left, corners.outer_top - _top_width / 2);
                }
                else
                {
                    path
                        .moveTo(corners.inner_left + corners.radius_top_left, corners.outer_top - _top_width / 2);
                }
                if (corners.radius_top_right == 0)
                {
                    path.lineX(corners.outer_right - _left_width / 2);
                }
                else
                {
                    path.lineX(corners.inner_right - corners.radius_top_right);
                }
            }

            // Example: inner right 9000, inner top -500, radius 400, top width 500 and right width
            // 600 give a start of 8600,-250, an end of 9300,-900 and a horizontal distance of 700,
            // from which Bezier.calculateControlPoints gives the two control points.
            if (_top_width > 0 && corners.radius_top_right > 0)
            {

                xy1.ax = corners.inner_right - corners.radius_top_right;
                xy1.ay = corners.inner_top + _top_width / 2;
                xy2.ax = corners.inner_right + _right_width / 2;
                xy2.ay = corners.inner_top - corners.radius_top_right;
                abs_x = Math.Abs(xy1.ax - xy2.ax);
                result = Bezier.calculateControlPoints(false, xy1, xy2, abs_x);

                path
                    .moveTo(xy1)
                    .curveTo(xy2, result.control1, result.control2);
            }


            // The right edge runs down its midline from below the top-right radius to above the
            // bottom-right radius; with square corners these are the inner corners.
            if (_right_width > 0)
            {

                // A width change strokes what has been collected with the old pen and starts a
                // fresh path, since one path carries one width.
                if (!(_right_width == current_width))
                {
                    path.stroke();
                    path = startNewPath(_right_width);
                    current_width = _right_width;
                }

                path.setWidth(_right_width)
                    .moveTo(corners.inner_right + _right_width / 2, corners.inner_top - corners.radius_top_right)
                    .lineY(corners.inner_bottom + corners.radius_bottom_right);
            }


            // Built like the top-right arc, from the right band's midline to the bottom band's,
            // but with the opposite flag to calculateControlPoints.
            if (_bottom_width > 0 && corners.radius_bottom_right > 0)
            {
                if (!(_bottom_width == current_width))
                {
                    path.stroke();
                    path = startNewPath(_bottom_width);
                    current_width = _bottom_width;
                }

                xy1.ax = corners.inner_right + _right_width / 2;
                xy1.ay = corners.inner_bottom + corners.radius_bottom_right;
                xy2.ax = corners.inner_right - corners.radius_bottom_right;
                xy2.ay = corners.inner_bottom - _bottom_width / 2;
                abs_x = Math.Abs(xy1.ax - xy2.ax);
                result = Bezier.calculateControlPoints(true, xy1, xy2, abs_x);

                path
                    .moveTo(xy1)
                    .curveTo(xy2, result.control1, result.control2);
            }


            // The bottom edge runs right to left along its midline between the two bottom radii.
            if (_bottom_width > 0)
            {

                if (!(_bottom_width == current_width))
                {
                    path.stroke();
                    path = startNewPath(_bottom_width);
                    current_width = _bottom_width;
                }

                path
                    .setWidth(_bottom_width)
                    .moveTo(corners.inner_right - corners.radius_bottom_right, corners.inner_bottom - _bottom_width / 2)
                    .lineX(corners.inner_left + corners.radius_bottom_left);
            }


            // Bottom-left arc from the end of the bottom edge to the start of the left edge.
            if (_bottom_width > 0 && corners.radius_bottom_left > 0)
            {
                if (!(_bottom_width == current_width))
                {
                    path.stroke();
                    path = startNewPath(_bottom_width);
                    current_width = _bottom_width;
                }

                xy1.ax = corners.inner_left + corners.radius_bottom_left;
                xy1.ay = corners.inner_bottom - _bottom_width / 2;
                xy2.ax = corners.inner_left - _left_width / 2;
                xy2.ay = corners.inner_bottom + corners.radius_bottom_left;
                abs_x = Math.Abs(xy1.ax - xy2.ax);
                result = Bezier.calculateControlPoints(false, xy1, xy2, abs_x);

                path.moveTo(xy1)
                .curveTo(xy2, result.control1, result.control2);
            }

            // The left edge runs up its midline between the two left radii.
            if (_left_width > 0)
            {
                if (!(_left_width == current_width))
                {
                    path.stroke();
                    path = startNewPath(_left_width);
                    current_width = _left_width;
                }

                path
                    .setWidth(_left_width)
                    .moveTo(corners.inner_left - _left_width / 2, corners.inner_bottom + corners.radius_bottom_left)
                    .lineY(corners.inner_top - corners.radius_top_left);
            }

            // Ends at inner left plus the radius on the top midline, which is where a rounded top
            // edge began, so the outline meets itself.
            if (_top_width > 0 && corners.radius_top_left > 0)
            {
                if (!(_top_width == current_width))
                {
                    path.stroke();
                    path = startNewPath(_top_width);
                    current_width = _top_width;
                }
                xy1.ax = corners.inner_left - _left_width / 2;
                xy1.ay = corners.inner_top - corners.radius_top_left;
                xy2.ax = corners.inner_left + corners.radius_top_left;
                xy2.ay = corners.inner_top + _top_width / 2;
                abs_x = Math.Abs(xy1.ax - xy2.ax);
                result = Bezier.calculateControlPoints(true, xy1, xy2, abs_x);

                path
                    .moveTo(xy1)
                    .curveTo(xy2, result.control1, result.control2);
            }


            // Strokes the last path; earlier ones were stroked at each width change.
            path.stroke();
        }


    }
}
