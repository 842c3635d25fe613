/*
 * Exposes a page's rendering context together with its logical and physical page numbers.
 */
using ibex4.renderer;

namespace ibex4.interfaces
{
    internal interface IPhysicalPage
    {
        RenderingContext getRC();
        int getPageNumberLogical();
        int getPageNumberPhysical();
    }
}
