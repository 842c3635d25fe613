/*
 * Records a drawing path as two parallel lists that later code replays through the PDF path
 * writer. _instructions holds the components in order, and m_parms holds their integer arguments
 * in the same order. MoveTo and LineTo add two parameters each, x then y, and SetWidth adds one.
 * The consumer reads the parameters back in sequence with getParam. Stroke colour, fill colour and
 * width are tracked, so a new instruction is emitted only when the value actually changes. A
 * colour change first ends the pending path and then restarts it at the last line end.
 */
using System;
using ibex4.formattingobjects;
using ibex4.pathcomponents;
using ibex4.interfaces;
using ibex4.color;
using ibex4.properties;
using ibex4.renderer;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.utils.helpers;


namespace ibex4.logical
{
    class PointPath : GraphicObjectWithAttributes
    {
        /// <summary>
        /// Holds shared static components such as MOVE_TO and STROKE, plus per-use objects such as
        /// Rect, CurveTo, SetFillColor and SetStrokingColor; Rect and CurveTo carry their own
        /// coordinates and add nothing to m_parms.
        /// </summary>
        ExtendedList<object> _instructions = new ExtendedList<object>();
        ExtendedList<int> m_parms = new ExtendedList<int>();
        int _extensionX;
        int _extensionY;
        bool _extendable = false;
        int _atX;
        int _atY;
        int _prevailingWidth=0;
        FOColour _prevailing_stroke_color;
        FOColour _prevailing_fill_color;
        /// <summary>
        /// Cursor into m_parms for getParam, so the parameters must be consumed in exactly the
        /// order and count in which they were pushed.
        /// </summary>
        int _read_index = 0;
        public PointPath(RenderingContext rc) : base(rc) { }
        public void push(int param)
        {
            m_parms.push_back(param);
        }
        public int getParam()
        {
            int result = IntHelper.intFromObject(m_parms[_read_index]);
            _read_index++; return result;
        }
        public FOColour getFillColor()
        {
            return _prevailing_fill_color;
        }
        public FOColour getStrokeColor()
        {
            return _prevailing_stroke_color;
        }
        public int getPrevailingWidth()
        {
            return _prevailingWidth;
        }

        /// <summary>
        /// Walks the instructions backwards from the end, stepping the parameter index back 2 for
        /// each MoveTo and 1 for each SetWidth, until it reaches the most recent LineTo. It then
        /// appends a move to that line's end point. Example: moveTo(10,20), lineTo(30,40),
        /// setWidth(5) gives params [10,20,30,40,5], so index starts at 4 and drops to 3 past
        /// SetWidth. It reads ax=40 and ay=30, then pushes 30 and 40, which is a moveTo(30,40). If
        /// there is no LineTo, nothing is added.
        /// </summary>
        void moveToLastLocation()
        {
            int index = m_parms.size()-1;
            int arrayIndex = _instructions.Count - 1;
            LineTo line = null;
            while(arrayIndex >=0)
            {
                if(_instructions[arrayIndex] is MoveTo)
                {
                    index -= 2;
                }
                else if(_instructions[arrayIndex] is SetWidth )
                {
                    index--;
                }
                else if(_instructions[arrayIndex] is LineTo)
                {
                    line = (LineTo)_instructions[arrayIndex];
                    break;
                }
                arrayIndex--;
            }
            if(line !=null)
            {
                _instructions.push_back(StaticPathComponents.MOVE_TO);
                // The first value read is the LineTo's y and the second is its x, so pushing ay
                // before ax restores the x, y order.
                int ax = IntHelper.intFromObject(m_parms[index]);
                index--;
                int ay = IntHelper.intFromObject(m_parms[index]);
                m_parms.push_back(ay);
                m_parms.push_back(ax);
            }
        }
        public PointPath setStrokingColor(RenderingContext rc, FOColour color)
        {
            // Comparison uses FOColour.Equals, so switching between "black" and "#000000" emits
            // nothing. The very first colour emits only the set-colour instruction, with no stroke
            // beforehand.
            if(_prevailing_stroke_color ==null || !_prevailing_stroke_color.Equals(color))
            {
                if(_prevailing_stroke_color != null)
                {
                    _instructions.push_back(StaticPathComponents.STROKE);
                    // Strokes the path drawn so far in the old colour, then continues from the
                    // last line end so the new colour picks up where that line stopped.
                    moveToLastLocation();
                }
                // The factory returns a cached component per colour, so repeated colours reuse the
                // same instance.
                _instructions.push_back(rc.getPathComponentFactory().getSetStrokingColor(color));
                _prevailing_stroke_color = color;
            }
            return this;
        }
        public PointPath setFillColor(FOColour color)
        {
            if(_prevailing_fill_color ==null || !_prevailing_fill_color.Equals(color))
            {
                if(_prevailing_fill_color !=null)
                {
                    // Same pattern as stroking: fill the path drawn so far in the old colour, then
                    // restart from the last line end.
                    _instructions.push_back(StaticPathComponents.FILL);
                    moveToLastLocation();
                }
                _instructions.push_back(new SetFillColor(color));
                _prevailing_fill_color = color;
            }
            return this;
        }

        public void setExtensionPoint(int ax, int ay)
        {
            _extensionX = ax;
            _extensionY = ay;
            _extendable = true;
        }

        /// <summary>
        /// Acts once per setExtensionPoint: the stored point is drawn as a line and the flag is
        /// cleared, so a second call does nothing until a new point is set.
        /// </summary>
        public void extend()
        {
            if (_extendable)
            {
                _extendable = false;
                lineTo(_extensionX,_extensionY);
            }
        }

        public PointPath closeSubPath()
        {
            _instructions.push_back(StaticPathComponents.CLOSESUBPATH);
            return this;
        }
        public PointPath setWidth(int width)
        {
            // The width starts at 0, so setWidth(0) before any other width emits nothing.
            if(width!=_prevailingWidth)
            {
                _prevailingWidth = width;
                _instructions.push_back(StaticPathComponents.SET_WIDTH);
                m_parms.push_back(width);
            }
            return this;
        }
        public PointPath moveTo(int ax, int ay)
        {
            _instructions.push_back(StaticPathComponents.MOVE_TO);
            m_parms.push_back(ax);
            m_parms.push_back(ay);
            _atX = ax;
            _atY = ay;
            return this;
        }
        public PointPath rect(int left, int top, int width, int height)
        {
            _instructions.push_back(new Rect(top,left,width,height));
            return this;
        }

        public PointPath moveTo(XY pos)
        {
            _instructions.push_back(StaticPathComponents.MOVE_TO);
            m_parms.push_back(pos.ax);
            m_parms.push_back(pos.ay);
            _atX=pos.ax;
            _atY=pos.ay;
            return this;
        }
        public PointPath lineTo(int ax, int ay)
        {
            _instructions.push_back(StaticPathComponents.LINE_TO);
            m_parms.push_back(ax);
            m_parms.push_back(ay);
            _atX=ax;
            _atY=ay;
            return this;
        }
        /// <summary>
        /// Horizontal line: reuses the current y, which is 0 if no move, line or curve has been
        /// made yet.
        /// </summary>
        public PointPath lineX(int ax)
        {
            _instructions.push_back(StaticPathComponents.LINE_TO);
            m_parms.push_back(ax);
            m_parms.push_back(_atY);
            _atX=ax;
            return this;
        }
        public PointPath lineY(int ay)
        {
            _instructions.push_back(StaticPathComponents.LINE_TO);
            m_parms.push_back(_atX);
            m_parms.push_back(ay);
            _atY=ay;
            return this;
        }
        public PointPath clip()
        {
            _instructions.push_back(StaticPathComponents.CLIP);
            return this;
        }
        public PointPath clipNoEnd()
        {
            _instructions.push_back(StaticPathComponents.CLIP_NO_END);
            return this;
        }
        public PointPath closeAndClip()
        {
            _instructions.push_back(StaticPathComponents.CLOSESUBPATH);
            _instructions.push_back(StaticPathComponents.CLIP);
            return this;

        }
        public PointPath pushState()
        {
            _instructions.push_back(StaticPathComponents.PUSH);
            return this;
        }

        public PointPath dontPushGraphicsState()
        {
            _instructions.push_back(StaticPathComponents.NOPUSH);
            return this;
        }

        public PointPath lineTo(XY pos)
        {
            _instructions.push_back(StaticPathComponents.LINE_TO);
            m_parms.push_back(pos.ax);
            m_parms.push_back(pos.ay);
            _atX=pos.ax;
            _atY=pos.ay;
            return this;
        }
        public ExtendedList<object> getPoints()
        {
            return _instructions;

        }
        public int size()
        {
            return _instructions.Count;
        }
        public PointPath stroke()
        {
            _instructions.push_back(StaticPathComponents.STROKE);
            return this;
        }
        public PointPath fill()
        {
            _instructions.push_back(StaticPathComponents.FILL);
            return this;
        }


        public PointPath fillUsingEvenOddRule()
        {
            _instructions.push_back(StaticPathComponents.FILLUSINGEVENODDRULE);
            return this;
        }


        public PointPath setDashed()
        {
            _instructions.push_back(StaticPathComponents.DASHED);
            return this;
        }

        public PointPath setDotted()
        {
            _instructions.push_back(StaticPathComponents.DOTTED);
            return this;
        }

        public override IPDFWriter getWriter()
        {
            return PDFPathWriter.instance();
        }

        public PointPath curveTo(XY end, XY control1, XY control2)
        {
            _instructions.push_back(new CurveTo(end.ax, end.ay, control1, control2));
            _atX = end.ax;
            _atY = end.ay;
            return this;
        }


    }
    
}
