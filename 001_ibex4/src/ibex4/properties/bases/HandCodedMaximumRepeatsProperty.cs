/*
 * Integer property in which the keyword "no-limit" is stored as the integer 200000. isForced
 * reports the public force_ flag, which this class never sets itself.
 */
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class HandCodedMaximumRepeatsProperty : IntegerInherit
    {
        public bool force_ = false;

        public HandCodedMaximumRepeatsProperty(RenderingContext rc) : base(rc)
        {
        }

        public bool isForced()
        {
            return force_;
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            if ("no-limit".Equals(s))
            {
                base.setSpecified(rc, "200000");
            }
            else
            {
                base.setSpecified(rc, s);
            }
        }
    }
}
