/*
 * Caches one SetStrokingColor component per colour, so a PointPath that reuses a colour gets the
 * same component object back. When a path is replayed, each such component passes its colour to
 * the text state's stroking colour.
 */
using ibex4.collections;
using ibex4.color;

namespace ibex4.pathcomponents
{
    class PathComponentFactory
    {
        public SetStrokingColor getSetStrokingColor(FOColour color)
        {
            // The lookup is keyed by the FOColour object itself, so cache hits depend on
            // FOColour's Equals and GetHashCode.
            if (_set_stroking_color.ContainsKey(color))
            {
                return (SetStrokingColor)_set_stroking_color.getObject(color);
            }
            else
            {
                SetStrokingColor result = new SetStrokingColor(color);
                _set_stroking_color.setObject(color, result);
                return result;
            }
        }
        ExtendedMap<object, object> _set_stroking_color = new ExtendedMap<object, object>();
    }
    class SetStrokingColor : PathComponent
    {
        FOColour _color;
        public SetStrokingColor(FOColour color)
        {
            _color = color;
        }

        public override void execute(renderer.RenderingContext rc, logical.PointPath path, 
            destinations.pdf.TextState ts)
        {
            ts.setStrokingColor(rc, _color);
        }
    }
}
