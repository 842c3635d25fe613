/*
 * Defines the property "switch-to" with id 159, built directly on Property.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class SwitchToProperty : Property
    {
        /// <summary>
        /// Static name lookup. getName delegates here, so both routes always report "switch-to".
        /// </summary>
        public static string getPropertyName()
        {
            return "switch-to";
        }

        public override short getId()
        {
            return 159;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public SwitchToProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
