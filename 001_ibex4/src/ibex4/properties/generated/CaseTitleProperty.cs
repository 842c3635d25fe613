/*
 * Defines the property "case-title" with id 152, built directly on Property.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class CaseTitleProperty : Property
    {
        /// <summary>
        /// Static name lookup. getName delegates here, so both routes always yield "case-title".
        /// </summary>
        public static string getPropertyName()
        {
            return "case-title";
        }

        public override short getId()
        {
            return 152;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public CaseTitleProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
