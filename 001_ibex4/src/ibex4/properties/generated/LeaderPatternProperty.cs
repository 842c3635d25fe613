/*
 * Describes the "leader-pattern" property with id 144, an EnumProperty whose starting value is
 * "space".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class LeaderPatternProperty : EnumProperty
    {
        public static string getPropertyName()
        {
            return "leader-pattern";
        }

        public override short getId()
        {
            return 144;
        }

        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "space");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "space";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Gives EnumProperty its four keywords: space, rule, dots and use-content. The default
        /// "space" is among them, and any new default should also be one of these words.
        /// </summary>
        public LeaderPatternProperty(ibex4.renderer.RenderingContext rc) : base(rc, "space", "rule", "dots", "use-content")
        {
        }
    }
}
