/*
 * Describes the "rule-thickness" property with id 148. It derives from bases.Length, named with
 * its full namespace, and starts at "1.0pt".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class RuleThicknessProperty : ibex4.properties.bases.Length
    {
        public static string getPropertyName()
        {
            return "rule-thickness";
        }

        public override short getId()
        {
            return 148;
        }

        /// <summary>
        /// Passes "1.0pt" to setSpecified, the same length text getDefault returns. Keep both
        /// literals identical when the default thickness changes.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "1.0pt");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "1.0pt";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public RuleThicknessProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
