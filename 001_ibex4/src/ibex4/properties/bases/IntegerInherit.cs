/*
 * Base for properties typed as integer from construction onward.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class IntegerInherit : Property
    {
        public IntegerInherit(RenderingContext rc) : base(rc)
        {
            _type = ePropertyType.integer;
        }
    }
}
