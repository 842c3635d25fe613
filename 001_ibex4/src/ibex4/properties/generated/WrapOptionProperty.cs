/*
 * Describes the string property "wrap-option" with id 115, whose starting value is "wrap".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class WrapOptionProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "wrap-option";
        }

        public override short getId()
        {
            return 115;
        }

        /// <summary>
        /// Passes "wrap" to setSpecified, identical to what getDefault returns. A new default must
        /// be written in both methods to keep them consistent.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "wrap");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "wrap";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public WrapOptionProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
