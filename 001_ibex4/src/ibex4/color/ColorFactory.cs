using System;
using ibex4.collections;

namespace ibex4.color
{
    /// <summary>
    /// Creates colour objects and caches them by their colour string.
    /// </summary>
    internal abstract class ColorFactory
    {
        /**
		 * Make a color based upon a string. Colours are cached, so the same
		 * string always returns the same colour object.
		 */
        public static FOColour make(string color_string)
        {
            // The lookup and the insert share one lock, so two threads asking for the same new
            // string still get a single shared object.
            lock(_lock)
            {
                if (_color_map.ContainsKey(color_string))
                {
                    return _color_map[color_string];
                }

                FOColour result = new FOColour(color_string, true);
                _color_map[color_string] = result;
                return result;
            }
        }

        public static FOColour make(int r, int g, int b)
        {
            string s_r = Convert.ToString(r, 16);
            string s_g = Convert.ToString(g, 16);
            string s_b = Convert.ToString(b, 16);

            // Each channel is padded to two hex digits; for example (10, 0, 255) becomes
            // "#0a00ff". Only channels from 0 to 255 give this six-digit form.
            if (s_r.Length == 1)
            {
                s_r = "0" + s_r;
            }

            if (s_g.Length == 1)
            {
                s_g = "0" + s_g;
            }

            if (s_b.Length == 1)
            {
                s_b = "0" + s_b;
            }


            // Convert.ToString gives lowercase hex, so this key differs from the same colour
            // written in uppercase.
            string rgb = "#" + s_r + s_g + s_b;

            return ColorFactory.make(rgb);
        }

        private static ExtendedMap<string, FOColour> _color_map = new ExtendedMap<string, FOColour>();

        private static byte[] _lock = new byte[0];


    }

    internal class PreCalculatedColor
    {
        public string value;
        public float red, green, blue;
    }
}
