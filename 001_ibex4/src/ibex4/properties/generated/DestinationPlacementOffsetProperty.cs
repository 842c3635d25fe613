/*
 * Defines the property "destination-placement-offset" with id 153, built directly on Property.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class DestinationPlacementOffsetProperty : Property
    {
        public static string getPropertyName()
        {
            return "destination-placement-offset";
        }

        public override short getId()
        {
            return 153;
        }

        /// <summary>
        /// Delegates to the static getPropertyName, so an instance and a static lookup give the
        /// same name.
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        public DestinationPlacementOffsetProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
