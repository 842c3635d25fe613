using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties
{
    /// <summary>
    /// <para>Base for properties whose parsed value is text rather than a number.</para>
    /// </summary>
    internal abstract class StringProperty : Property
    {
        public StringProperty(RenderingContext rc)
            : base(rc)
        {
        }

        public StringProperty(ePropertyType type, string specified)
            : base(type, specified)
        {
        }

        /// <summary>
        /// Always false, so values of these properties are handled as text rather than numbers.
        /// </summary>
        public override bool getParseResultsShouldBeNumeric()
        {
            return false;
        }
    }
}
