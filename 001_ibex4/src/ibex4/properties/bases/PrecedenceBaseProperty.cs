/*
 * Precedence-style property typed as integer but stored as a string. getIsForced is true only when
 * the specified text is exactly "force".
 */
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class PrecedenceBaseProperty : StringProperty
    {
        public PrecedenceBaseProperty(RenderingContext rc) : base(rc)
        {
            _type = ePropertyType.integer;
        }

        public bool getIsForced()
        {
            return "force".Equals(getSpecifiedWithUnits());
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            base.setSpecified(rc, s);
        }
    }
}
