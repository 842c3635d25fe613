/*
 * Describes the string property "linefeed-treatment" with id 109, whose starting value is
 * "treat-as-space".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class LinefeedTreatmentProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "linefeed-treatment";
        }

        public override short getId()
        {
            return 109;
        }

        /// <summary>
        /// Passes "treat-as-space" to setSpecified, the same text getDefault returns. A change to
        /// the default must be made in both methods.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "treat-as-space");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "treat-as-space";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public LinefeedTreatmentProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
