/*
 * Writes an object as PDF, given both the rendering context and the current text state.
 */
using ibex4.destinations.pdf;
using ibex4.renderer;

namespace ibex4.interfaces
{
    internal interface IWriteable_NeedsPageState
    {
        void writeAsPDF(RenderingContext rc, TextState s);
    }
}
