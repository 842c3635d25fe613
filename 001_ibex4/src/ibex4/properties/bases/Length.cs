/*
 * Parses the specified text of a length property: a number with a recognised unit is stored
 * directly, auto goes to the base only when a subclass allows it, and anything else draws a
 * warning and becomes zero centimetres.
 */
using ibex4.constants;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    /// <summary>
    /// <para>Base for properties holding a length.</para>
    /// </summary>
    internal abstract class Length : Property
    {
        public Length(RenderingContext rc)
            : base(rc)
        {
        }

        protected virtual bool allowAuto()
        {
            return false;
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            if (LengthPercentage.setIfLength(this, s))
            {
                return;
            }

            if (allowAuto() && s.Equals("auto"))
            {
                base.setSpecified(rc, s);
            }
            else
            {
                warnBadAttribute(s, "0cm");
                set(ePropertyType.length_cm, "0");
            }
        }
    }
}
