/*
 * Defines the property "show-destination" with id 157, built directly on Property.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class ShowDestinationProperty : Property
    {
        /// <summary>
        /// Static, so the name is available without an instance, and getName returns the same text.
        /// </summary>
        public static string getPropertyName()
        {
            return "show-destination";
        }

        public override short getId()
        {
            return 157;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public ShowDestinationProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
