/*
 * Describes the string property "indicate-destination" with id 156.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class IndicateDestinationProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "indicate-destination";
        }

        public override short getId()
        {
            return 156;
        }

        /// <summary>
        /// Delegates to getPropertyName, so both an instance and a static lookup report
        /// "indicate-destination". Setup is inherited from StringProperty.
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        public IndicateDestinationProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
