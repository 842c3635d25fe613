/*
 * Abstract base shared by the font creators; it declares only a protected constructor.
 */
using ibex4.renderer;
namespace ibex4.destinations.pdf.fonts
{
    abstract class FontCreator
    {
        protected FontCreator() { }
    }
}
