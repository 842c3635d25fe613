/*
 * Defines the property "case-name" with id 151, built directly on Property.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class CaseNameProperty : Property
    {
        /// <summary>
        /// Static name lookup. getName delegates here, so the instance name and the static name
        /// cannot drift apart.
        /// </summary>
        public static string getPropertyName()
        {
            return "case-name";
        }

        public override short getId()
        {
            return 151;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public CaseNameProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
