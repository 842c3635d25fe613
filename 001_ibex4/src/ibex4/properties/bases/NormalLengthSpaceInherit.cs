/*
 * Space-based length that accepts the keyword "normal". That keyword is recorded only as the base
 * string and never parsed into the space components.
 */
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class NormalLengthSpaceInherit : LengthSpaceInherit
    {
        public NormalLengthSpaceInherit(RenderingContext rc, ePercentRefersTo ep) : base(rc, ep)
        {
        }

        public NormalLengthSpaceInherit(RenderingContext rc) : base(rc, ePercentRefersTo.width)
        {
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            if ("normal".Equals(s))
            {
                setSpecifiedInBaseOnly(s);
            }
            else
            {
                base.setSpecified(rc, s);
            }
        }
    }
}
