/*
 * A logical page with attributes that also serves as a reference area; it carries one
 * NonRotateableArea, created along with it.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.logical
{
    class FixedLogicalPage : ObjectWithAttributes, AReferenceArea
    {
        public NonRotateableArea nonrotateablearea = new NonRotateableArea();
        public FixedLogicalPage(RenderingContext rc) : base(rc)
        {
        }
    }
}
