/*
 * Defines the property "target-presentation-context" with id 160, built directly on Property.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class TargetPresentationContextProperty : Property
    {
        /// <summary>
        /// Static, so callers can read the name without an instance, and getName returns exactly
        /// this string.
        /// </summary>
        public static string getPropertyName()
        {
            return "target-presentation-context";
        }

        public override short getId()
        {
            return 160;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public TargetPresentationContextProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
