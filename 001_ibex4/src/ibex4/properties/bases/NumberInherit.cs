/*
 * Base for properties typed as number from construction onward.
 */
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class NumberInherit : Property
    {
        public NumberInherit(RenderingContext rc) : base(rc)
        {
            _type = ePropertyType.number;
        }
    }
}
