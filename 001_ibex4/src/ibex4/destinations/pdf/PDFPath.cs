/*
 * Draws a stored point path through the page's text state, applying the object's transform. It
 * then resets that state.
 */
using ibex4.color;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;
using ibex4.formattingobjects;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// Class for storing paths.
    /// </summary>
    class PDFPath :          
        GraphicObject,
        IWriteable_NeedsPageState
    {
        PointPath _path;

        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {
            pts.renderGraphicsPath(rc, _path, _transform);
            // Resets the text state after the path, so the next writeable starts from a reset
            // state.
            pts.reset(rc);
        }

        public PDFPath(PointPath p)
        {
            _path = p;
        }

   }
}
