/*
 * Strokes one straight line from a start point to an end point with a given width and an optional
 * color, inside its own graphics state.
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
    /// Class for storing straight lines.
    /// </summary>
    class StraightLine :  
        GraphicObject,
        IWriteable_NeedsPageState
    {
        int startXMps;
        int endXMps;
        int startYMps;
        int endYMps;
        int widthMps;

        FOColour _color;

        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {
            // The push and pop around the drawing keep the translation and stroking color from
            // leaking to later objects.
            pts.pushGraphicsState(rc);
            pts.translate(rc, _transform);

            // With no color, the line is stroked in whatever stroking color is current.
            if (_color != null)
            {
                pts.setStrokingColor(rc, _color);
            }

            pts.moveTo(rc, startXMps, startYMps);
            pts.lineTo(rc, endXMps, endYMps, widthMps);

            pts.popGraphicsState(rc);
          
        }

        public StraightLine(int x1, int y1, int x2, int y2, int width, FOColour pcolor)
        {
            startXMps = x1;
            endXMps = x2;
            startYMps = y1;
            endYMps = y2;
            widthMps = width;
            _color = pcolor;
        }

    }
}
