/*
 * Holds a solid fill colour together with the node it belongs to and two opacity values. The
 * string constructor resolves the colour text through ColorFactory, the other takes a ready
 * colour, and the getters return the stored values unchanged.
 */
using ibex4.color;
using ibex4.svg.nodes;

namespace ibex4.svg.brushes
{
    class IbexSolidBrush : IIbexBrush
    {
        protected FOColour _color;
        protected Node _node; //who owns the brush
        /// <summary>
        /// Kept separate from _fill_opacity; the brush never combines the two.
        /// </summary>
        protected float _opacity;
        protected float _fill_opacity;
        

        public IbexSolidBrush(Node node, FOColour color, float opacity, float fill_opacity)
        {
            _color = color;
            _node = node;
            _opacity = opacity;
            _fill_opacity = fill_opacity;
        }

        public IbexSolidBrush(Node node, string color, float opacity, float fill_opacity)
        {
            _color = ColorFactory.make(color);
            _node = node;
            _fill_opacity = fill_opacity;
            _opacity = opacity;
        }

        public float getOpacity()
        {
            return _opacity;
        }

        public float getFillOpacity()
        {
            return _fill_opacity;
        }

        public FOColour getColor()
        {
            return _color;
        }
    }
}
