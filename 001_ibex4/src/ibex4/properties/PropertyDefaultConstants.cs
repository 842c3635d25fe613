using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.interfaces;

namespace ibex4.properties {
    /// <summary>
    ///	A set of constants for property default values
    /// </summary>
    internal abstract class PropertyDefaultConstants {
        /// <summary>The default FontSize in Points
        /// </summary>
        public const float DEFAULT_FONT_SIZE_PTS = 12;
    }
}
