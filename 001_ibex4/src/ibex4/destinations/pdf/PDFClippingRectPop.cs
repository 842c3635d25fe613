using ibex4.renderer;
using ibex4.destinations.pdf.primitives;
using ibex4.logical;
using ibex4.xml;
using ibex4.formattingobjects;
using ibex4.interfaces;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// Class to signal the end of a clip rect region
    /// </summary>
    class PDFClippingRectPop : GraphicObject
    {

        public PDFClippingRectPop()
        {
        }

        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {

            // Restores the state saved by the matching clipping push, which ends the clip region.
            // Pops must pair one for one with pushes.
            pts.popGraphicsState(rc);

        }

    }
}
