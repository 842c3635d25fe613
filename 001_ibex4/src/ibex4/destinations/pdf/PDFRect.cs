/*
 * Draws a filled rectangle at x, y with a width, height and fill color, all in mps. A transform,
 * when present, is applied inside a pushed and popped graphics state. It also gives two sort keys
 * built from the rectangle's position.
 */
using ibex4.color;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.logical;
using ibex4.xml;
using ibex4.formattingobjects;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// Class for storing filled rectangles.
    /// </summary>
    class PDFRect : GraphicObject,
        IWriteable_NeedsPageState, IHasSubPriority
    {

        int _x;
        int _y;
        int _width_mps;
        int _height_mps;

        FOColour _fill_color;


        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {

            // Push, translate and pop happen only with a transform, so the translation stays
            // inside this rectangle.
            if (_transform != null)
            {
                pts.pushGraphicsState(rc);
                pts.translate(rc, _transform);
            }

            pts.graphicsFilledRectangle(rc, 
                _x, 
                _y,
                _width_mps, 
                _height_mps, _fill_color);

            if (_transform != null)
            {
                pts.popGraphicsState(rc);
            }

            // Resets the text state after each rectangle, whether or not a transform was used.
            pts.reset(rc);
        }

        public int getX()
        {
            return _x;
        }

        public int getY()
        {
            return _y;
        }

        public int getWidthMps()
        {
            return _width_mps;
        }


        public int getHeightMps()
        {
            return _height_mps;
        }

        public FOColour getFillColor()
        {
            return _fill_color;
        }

        public PDFRect(int x, int y, int width, int height, FOColour fillColor)
        {
            _x = x;
            _y = y;
            _width_mps = width;
            _height_mps = height;
            _fill_color = fillColor;
        }
        #region IHasSubPriority Members

        /// <summary>
        /// Negating y means a larger y gives a smaller value: y 5000 gives -5000 and y 2000 gives
        /// -2000.
        /// </summary>
        public int getSubPriority()
        {
            return -_y;
        }

        /// <summary>
        /// x is the second key, used to compare rectangles that have the same sub priority.
        /// </summary>
        public int getSubSubPriority()
        {
            return (_x);
        }

        #endregion
    }
}
