/*
 * Describes the property "leader-pattern-width" with id 145, built directly on Property, whose
 * starting value is the keyword "use-font-metrics".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class LeaderPatternWidthProperty : Property
    {
        public static string getPropertyName()
        {
            return "leader-pattern-width";
        }

        public override short getId()
        {
            return 145;
        }

        /// <summary>
        /// The default is a keyword rather than a length. It is passed as text to setSpecified, and
        /// getDefault returns the same literal, so keep the two identical.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "use-font-metrics");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "use-font-metrics";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public LeaderPatternWidthProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
