/*
 * Keep property typed as integer. The value "true" draws a warning but is still passed to the base
 * parser unchanged. KeepWithinColumnProperty names itself "within-column", and exposes that name
 * statically so it can be looked up without an instance.
 */
using System;

using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

using ibex4.logging;

namespace ibex4.properties.compound
{
    abstract internal class KeepWithinXXProperty : IntegerInherit
    {
        public KeepWithinXXProperty(RenderingContext rc) : base(rc)
        {
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            if ("true".Equals(s))
            {
                ibex4.logging.Logger.getLogger().warning("a keep-together attribute has a value of 'true'. This should be 'always'");
            }
            base.setSpecified(rc, s);
        }
    }

    internal class KeepWithinColumnProperty : KeepWithinXXProperty
    {
        public KeepWithinColumnProperty(RenderingContext rc) : base(rc)
        { }
        public static string getPropertyName()
        {
            return "within-column";
        }
        override public string getName()
        {
            return getPropertyName();
        }
    }
}
