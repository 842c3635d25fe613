/*
 * Describes the string property "intrusion-displace" with id 131, whose starting value is "auto".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class IntrusionDisplaceProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "intrusion-displace";
        }

        public override short getId()
        {
            return 131;
        }

        /// <summary>
        /// Hands "auto" to setSpecified, the same literal getDefault returns. The initial value and
        /// the reported default match only while both are edited together.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "auto");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "auto";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public IntrusionDisplaceProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
