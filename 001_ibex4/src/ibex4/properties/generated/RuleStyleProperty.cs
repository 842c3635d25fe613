/*
 * Describes the "rule-style" property with id 147, an EnumProperty whose starting value is
 * "solid".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class RuleStyleProperty : EnumProperty
    {
        public static string getPropertyName()
        {
            return "rule-style";
        }

        public override short getId()
        {
            return 147;
        }

        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "solid");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "solid";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Gives EnumProperty its seven keywords, from none through ridge. The default "solid" is
        /// one of them, and any replacement default should also appear in this list.
        /// </summary>
        public RuleStyleProperty(ibex4.renderer.RenderingContext rc) : base(rc, "none", "dotted", "dashed", "solid", "double", "groove", "ridge")
        {
        }
    }
}
