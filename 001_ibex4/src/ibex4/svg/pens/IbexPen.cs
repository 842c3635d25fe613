/*
 * Stroke settings for SVG drawing. The colour is converted once through ColorFactory when the pen
 * is built. Width, opacity, dash pattern, line cap, line join and miter limit are kept as given
 * and read back through getters.
 */
using System;
using ibex4.svg.brushes;
using ibex4.color;

namespace ibex4.svg.pens
{
    internal class IbexPen
    {
        private FOColour _color;
        private float _width;
        private float _opacity;
        private float[] _dash_array;
        private String _linecap;
        private String _linejoin;
        private float _miter_limit;

        public IbexPen(string color, float width, float opacity, float[] dash_array, string linecap, string linejoin, float miter_limit)
        {
            // The colour string is converted here, so later getColor calls return the same object.
            _color = ColorFactory.make(color);
            _width = width;
            _opacity = opacity;
            _dash_array = dash_array;
            _linecap = linecap;
            _linejoin = linejoin;
            _miter_limit = miter_limit;
        }

        //--------------------------------------------------------------------------------
        // properties

        public string getLineCap() => _linecap;
        public string getLineJoin() => _linejoin;
        /// <summary>
        /// The array itself is returned, so changes by the caller show through the pen.
        /// </summary>
        public float[] getDashArray() => _dash_array;
        public float getStrokeOpacity() => _opacity;
        public float getStrokeWidth() => _width;
        public float getMiterLimit() => _miter_limit;
        /// <summary>
        /// There is no brush, so callers rely on getColor for the stroke.
        /// </summary>
        public IIbexBrush getBrush() => null;
        public FOColour getColor() => _color;
    }
}
