/*
 * Collects the parts of one SVG shape or path in a single ordered list that callers read through
 * getParts: moves, lines, cubic curves, elliptic arcs, rectangles, circles, ellipses, text runs
 * and closes. Each drawing call turns relative coordinates into absolute ones using the current
 * point _x, _y, then moves that point to where the part ends, so calls must come in path order.
 * _control_pt2 remembers the last curve's second control point so that smooth commands can reflect
 * it. The pre-translate offset and the fill rule are only stored, and the list also answers
 * bounding-box and marker-point queries.
 */
using System;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.svg.nodes;

namespace ibex4.svg.paths
{
    class IbexGraphicsPath
    {
        private float _x;
        private float _y;
        /// <summary>
        /// Second control point of the most recent curve, or null before any; smooth commands
        /// reflect it through the current point.
        /// </summary>
        private SvgPoint _control_pt2;
        protected float _pre_translate_x;
        protected float _pre_translate_y;
        private bool _pre_translate;
        private string fill_rule;

        public void setFillRule(string str)
        {
            fill_rule = str;
        }

        public String getFillRule()
        {
            return fill_rule;
        }


        /// <summary>
        /// Only records the offset and raises the flag; nothing in this class applies it to the
        /// stored coordinates.
        /// </summary>
        public void setPreTranslate(float x, float y)
        {
            _pre_translate = true;
            _pre_translate_x = x;
            _pre_translate_y = y;
        }
        public bool getPreTranslate()
        {
            return _pre_translate;
        }
        public int size()
        {
            if (m_parts == null)
                return 0;
            return m_parts.Count;
        }



        public float getPreTranslateX()
        {
            return _pre_translate_x;
        }

        public float getPreTranslateY()
        {
            return _pre_translate_y;
        }

        /// <summary>
        /// The current point becomes the rectangle's corner, so a following relative command starts
        /// from (x, y).
        /// </summary>
        public void addRect(float x, float y, float width, float height)
        {
            m_parts.push_back(new GPRect(x, y, width, height));
            _x = x;
            _y = y;
        }

        public ExtendedList<GPPart> getParts()
        {
            return m_parts;
        }



        public void addText(RenderingContext rc, Node node, float x, float y, string buffer, bool need_len, String decoration)
        {
            if (buffer == null)
            {
                return;
            }
            // The font is chosen from the first character only. If that font covers every
            // character, the run is kept whole; otherwise it is split, and each character is
            // measured with the font chosen for it.
            SvgFontData font_data = SvgRenderer.getFontHandle(rc, node, buffer[0]);
            ibex4.interfaces.ILogicalFont logical_font = rc.getFont(font_data.font_handle);
            if (logical_font == null)
            {
                return;
            }
            bool contains = true;
            for (int i = 0; i < buffer.Length; i++)
            {
                if (!logical_font.getSupportsCodePoint(buffer[i]))
                {
                    contains = false;
                    break;
                }
            }
            if (contains)
            {
                GPText gtext = new GPText(x, y, buffer, decoration);
                int text_width_in_millips = MeasureTextMps(rc, node, buffer);
                // Widths come back in thousandths of a point, so 5500 becomes a length of 5.5.
                gtext.setLen(text_width_in_millips * .001F);
                //User space needs to be compatible with textLength in user space
                //rather than representing pt at a scale that cannot represent SVG
                //px and thus introducing roundoff errors.
                //So, we are always in SVG userspace
                //which is SVG px, which is renderingContext pixels
                //which is viewBox pixels = IDF user space is expressed in Obj_Len
                //and obj_len is in igratio points/inch/72 = pt
                //but really should be an arbitrary user unit
                //rather than 72 = 1 inch
                if (node is ibex4.svg.nodes.TSpanNode)
                {
                    ibex4.svg.nodes.TSpanNode ts = (ibex4.svg.nodes.TSpanNode)node;
                    // A tspan with a forced length keeps the measured width in unforced_length and
                    // uses the forced value as its length.
                    if (ts.forced_length != null)
                    {
                        gtext.forced_length = ts.forced_length;
                        gtext.unforced_length = gtext.getLen();
                        gtext.setLen(gtext.forced_length.getFloat());
                    }
                }
                m_parts.push_back(gtext);
            }
            else
            {//glyph substitution
                // Each character becomes its own text part at the running x, which advances by
                // that character's width while y stays fixed. For example, a first width of 600
                // puts the second character 0.6 to the right.
                for (int i = 0; i < buffer.Length; i++)
                {
                    string str = new string(buffer[i], 1);
                    GPText gtext = new GPText(x, y, str, decoration);
                    int text_width_in_millips = MeasureTextMps(rc, node, str);
                    x += text_width_in_millips * .001F;
                    gtext.setLen(text_width_in_millips * .001F);
                    m_parts.push_back(gtext);
                }
            }
        }

        public static int MeasureTextMps(RenderingContext rc, Node node, string buffer)
        {
            SvgFontData font_data;
            // A single character gets the font chosen for that character, and longer text gets the
            // node's font and size. The result sums each character's width at that size and is 0
            // when no font is found.
            if (buffer.Length == 1)
            {
                font_data = SvgRenderer.getFontHandle(rc, node, buffer[0]);
            }
            else
            {
                font_data = SvgRenderer.getFontHandleAndFontSize(rc, node); 
            }
            ibex4.interfaces.ILogicalFont logical_font = rc.getFont(font_data.font_handle);
            if (logical_font == null)
            {
                return 0;
            }
            int text_width_in_millips = 0;
            string arr = buffer.ToString();
            for (int i = 0; i < arr.Length; i++)
            {
                char c = arr[i];
                text_width_in_millips += logical_font.getWidthOf(c, 0, font_data.font_size_pts);
            }
            return text_width_in_millips;
        }

        public IbexGraphicsPath moveTo(float x, float y, MoveType type)
        {
            // Relative moves add the current point; returning this lets calls be chained.
            if (type == MoveType.Relative)
            {
                x += _x;
                y += _y;
            }
            m_parts.push_back(new GPMoveTo(x, y));
            _x = x;
            _y = y;
            return this;
        }

        public void closePath(char next_cmd, float[] next_coords, int next_coord_count)
        {
            // The close is pushed first, so the backward scan starts on it and finds the move that
            // opened the current subpath.
            m_parts.push_back(GPClosePath.INSTANCE);
            //go back to beginning of path
            GPMoveTo move_to = null;
            for (int i = size() - 1; i >= 0; i--)
            {
                if (m_parts[i] is GPMoveTo)
                {
                    move_to = (GPMoveTo)m_parts[i];
                    break;
                }
            }
            //test for extension ..  m L600 100 L200 300 / z"/>
            if (next_cmd == 'm')
            {
                // If the next command is a relative move with at least two coordinates, the
                // current point is reset to the subpath start, or to (0, 0) without one. An
                // explicit move there is appended so the offset applies from that start. With
                // fewer coordinates the method returns and leaves the current point unchanged.
                if (next_coord_count < 2)
                {//error
                    return;
                }
                //convenience function not in spec                

                _x = 0;
                _y = 0;
                if (move_to != null)
                {
                    _x = move_to.x;
                    _y = move_to.y;
                }
                m_parts.push_back(new GPMoveTo(_x, _y));
            }
            else
            {
                // For any other next command, the current point simply returns to the subpath
                // start when one exists.
                if (move_to != null)
                {
                    _x = move_to.x;
                    _y = move_to.y;
                }
            }
        }

        /// <summary>
        /// Adds a close without moving the current point or searching for the subpath start.
        /// </summary>
        public void closePath()
        {
            m_parts.push_back(GPClosePath.INSTANCE);
        }

        public IbexGraphicsPath curveToCubic(SvgPoint end, SvgPoint control1, SvgPoint control2)
        {
            return curveToCubic(end, control1, control2, false);
        }

        public IbexGraphicsPath curveToCubic(SvgPoint end, SvgPoint control1, SvgPoint control2, bool relative)
        {
            // The offsets are added into the caller's own SvgPoint objects, and the control2
            // object itself becomes _control_pt2.
            if (relative)
            {
                end.x += _x;
                end.y += _y;

                control1.x += _x;
                control2.x += _x;

                control1.y += _y;
                control2.y += _y;
            }

            SvgPoint start = new SvgPoint(_x, _y);
            m_parts.push_back(new GPCurveTo(start, end, control1, control2));
            _x = end.x;
            _y = end.y;
            _control_pt2 = control2;
            return this;
        }

        public IbexGraphicsPath lineTo(float x, float y, MoveType movetype)
        {
            if (movetype == MoveType.Relative)
            {
                x = _x + x;
                y = _y + y;
            }
            m_parts.push_back(new GPLineTo(x, y));
            _x = x;
            _y = y;
            return this;
        }

        public void lineToHorizontal(float x, bool relative)
        {
            // Only x changes and y is carried over; lineToVertical mirrors this for y.
            float y = _y;
            if (relative)
            {
                x += _x;
            }
            m_parts.push_back(new GPLineTo(x, y));
            _x = x;
            _y = y;
        }

        public void lineToVertical(float y, bool relative)
        {
            float x = _x;
            if (relative)
            {
                y += _y;
            }
            m_parts.push_back(new GPLineTo(x, y));
            _x = x;
            _y = y;
        }

        public void circle(float cx, float cy, float r)
        {
            m_parts.push_back(new GPCircle(cx, cy, r));
            _x = cx;
            _y = cy;
        }

        public void ellipse(float cx, float cy, float width, float height, float pre_translate_x, float pre_translate_y)
        {
            // With both radii zero nothing is drawn and the current point stays. With one radius
            // zero the ellipse becomes a line from the centre, so width 0 and height 5 at (2, 2)
            // draws a line to (2, 7). In every drawn case the current point ends at the centre,
            // even after such a line.
            if (width == 0 && height == 0)
            {
                return;
            }
            if (width == 0)
            {
                moveTo(cx, cy, MoveType.Absolute);
                lineTo(cx, cy + height, MoveType.Absolute);
            }
            else if (height == 0)
            {
                moveTo(cx, cy, MoveType.Absolute);
                lineTo(cx + width, cy, MoveType.Absolute);
            }
            else
            {
                m_parts.push_back(new GPEllipse(cx, cy, width, height, pre_translate_x, pre_translate_y));
            }
            _x = cx;
            _y = cy;
        }

        public void getContainingRect(SvgPoint top_left, SvgPoint bottom_right)
        {

            SvgRect rect = new SvgRect(0f, 0f, 0f, 0f);
            if (m_parts != null)
            {
                // The first part resets the box and later parts only widen it; with no parts, both
                // points are left as the caller passed them.
                bool first = true;
                foreach (GPPart part in m_parts)
                {
                    part.getContainingRect(top_left, bottom_right, first);
                    first = false;
                }
            }
        }

        public IbexGraphicsPath curveToCubicSmooth(float x, float y, float x2, float y2, bool relative, char lastCommand)
        {
            if (relative)
            {
                x += _x;
                y += _y;
                x2 += _x;
                y2 += _y;
            }
            // Without an earlier curve, the stored control is the current point, so its reflection
            // is the current point as well.
            if (_control_pt2 == null)
            {
                _control_pt2 = new SvgPoint(_x, _y);
            }
            // After S or C, the first control point is the previous second control reflected
            // through the current point: current (10, 10) and previous (8, 6) give (12, 14). After
            // any other command the current point itself is the first control. (x2, y2) is then
            // kept for the next smooth curve.
            if (lastCommand == 'S' || lastCommand == 'C')
            {
                float xx = _x - _control_pt2.x;
                float yy = _y - _control_pt2.y;
                _control_pt2.x = _x + xx;
                _control_pt2.y = _y + yy;
                m_parts.push_back(new GPCurveTo(_x, _y, x, y, _control_pt2.x, _control_pt2.y, x2, y2));
                _x = x;
                _y = y;
                _control_pt2 = new SvgPoint(x2, y2);
            }
            else
            {
                float xx = _x - _control_pt2.x;
                float yy = _y - _control_pt2.y;
                _control_pt2.x = _x + xx;
                _control_pt2.y = _y + yy;
                m_parts.push_back(new GPCurveTo(_x, _y, x, y, _x, _y, x2, y2));
                _x = x;
                _y = y;
                _control_pt2 = new SvgPoint(x2, y2);
            }
            return this;
        }

        public IbexGraphicsPath curveToQuadratic(SvgPoint end, SvgPoint quadratic_control1, bool relative)
        {
            if (relative)
            {
                end.x += _x;
                end.y += _y;
                quadratic_control1.x += _x;
                quadratic_control1.y += _y;
            }
            // Converts the quadratic to a cubic. The first control lies 2/3 of the way from the
            // start to the quadratic control, and the second lies 2/3 of the way from the end to
            // it. Example: start (0, 0), control (3, 3) and end (6, 0) give (2, 2) and (4, 2).
            SvgPoint current = new SvgPoint(_x, _y);
            SvgPoint control = new SvgPoint();
            // control points = current position + 2/3 * difference between control and current coord
            control.x = current.x + (2f / 3f) * (quadratic_control1.x - current.x);
            control.y = current.y + (2f / 3f) * (quadratic_control1.y - current.y);

            SvgPoint control2 = new SvgPoint();
            control2.x = control.x + (1f / 3f) * (end.x - current.x);
            control2.y = control.y + (1f / 3f) * (end.y - current.y);

            // The coordinates are already absolute here; the call moves the current point and
            // stores control2 for later smooth commands.
            curveToCubic(end, control, control2);

            return this;
        }

        public IbexGraphicsPath curveToQuadraticSmooth(float x, float y, bool relative)
        {
            if (relative)
            {
                x += _x;
                y += _y;
            }
            if (_control_pt2 == null)
            {
                _control_pt2 = new SvgPoint(_x, _y);
            }
            // The previous control is reflected to give c1. The quadratic control is recovered as
            // start + 1.5 * (c1 - start), and the second control lies 2/3 of the way from the end
            // toward it. Continuing from (6, 0) with stored (4, 2) to (12, 0) gives c1 (8, -2),
            // quadratic (9, -3) and c2 (10, -2). Unlike the cubic form, this does not check the
            // previous command.
            float xx = _x - _control_pt2.x;
            float yy = _y - _control_pt2.y;
            float c1x = _x + xx;
            float c1y = _y + yy;
            // reflected quadratic control point, then its cubic equivalent
            float qx = _x + 1.5f * (c1x - _x);
            float qy = _y + 1.5f * (c1y - _y);
            float c2x = x + (2f / 3f) * (qx - x);
            float c2y = y + (2f / 3f) * (qy - y);
            m_parts.push_back(new GPCurveTo(_x, _y, x, y, c1x, c1y, c2x, c2y));
            _x = x;
            _y = y;
            _control_pt2 = new SvgPoint(c2x, c2y);
            return this;
        }

        public IbexGraphicsPath ellipticArc(float x, float y, float rx, float ry, float x_axis_rotation, bool large_arc_flag, bool sweep_flag)
        {
            return ellipticArc(x, y, rx, ry, x_axis_rotation, large_arc_flag, sweep_flag, false);
        }

        public IbexGraphicsPath ellipticArc(float x, float y, float rx, float ry, float x_axis_rotation, bool large_arc_flag, bool sweep_flag, bool relative)
        {
            if (relative)
            {
                x += _x;
                y += _y;
            }
            // An arc that ends where it starts adds no part, and a zero radius gives a straight
            // line instead.
            if (_x == x && _y == y)
            {
                return this;
            }
            if (rx == 0 || ry == 0)
            {
                return (lineTo(x, y, MoveType.Absolute));
            }
            // Negative radii are made positive. The % keeps the sign, so a rotation of -400
            // becomes -40 and 400 becomes 40.
            rx = (float)Math.Abs(rx);
            ry = (float)Math.Abs(ry);
            x_axis_rotation = x_axis_rotation % 360;


            m_parts.push_back(new GPEllipticArcTo(new SvgPoint(_x, _y), rx, ry, x_axis_rotation, large_arc_flag, sweep_flag, new SvgPoint(x, y)));
            _x = x;
            _y = y;
            return this;
        }

        public bool empty()
        {
            if (m_parts == null)
                return true;
            return m_parts.empty();
        }

        public void append(IbexGraphicsPath sub_path)
        {
            // Only the parts are added; this path's current point and stored control point are
            // unchanged.
            if (!sub_path.empty())
            {
                m_parts.add_range(sub_path.getParts());
            }
        }

        public SvgPoint getMarkerPlacementPoint(ibex4.svg.nodewriters.marker_position position)
        {
            if (empty())
            {
                return null;
            }
            // The start marker uses the final point reported by the first part.
            if (position == ibex4.svg.nodewriters.marker_position.start)
            {
                GPPart part = m_parts.first();
                if (!(part is IGetFinalPoint))
                {
                    return null;
                }
                IGetFinalPoint start_part = (IGetFinalPoint)part;
                return start_part.getFinalPoint();
            }
            else if (position == ibex4.svg.nodewriters.marker_position.end)
            {
                GPPart part = m_parts.last();
                // When the path ends with a close, the end marker goes to the first part's point,
                // where the closed figure ends. A part without a final point, or any other
                // position, gives null.
                if (part is GPClosePath)
                {
                    part = m_parts.first();
                }
                if (!(part is IGetFinalPoint))
                {
                    return null;
                }
                IGetFinalPoint start_part = (IGetFinalPoint)part;
                return start_part.getFinalPoint();

            }
            return null;
        }

        /// <summary>
        /// Created with the path and never reassigned, so parts accumulate for the object's
        /// lifetime in call order.
        /// </summary>
        private ExtendedList<GPPart> m_parts = new ExtendedList<GPPart>();
    }
}
