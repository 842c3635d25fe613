/*
 * Describes the "extent" property with id 176. It sits on HandCodedExtentProperty and starts at
 * "0.0pt".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class ExtentProperty : HandCodedExtentProperty
    {
        public static string getPropertyName()
        {
            return "extent";
        }

        public override short getId()
        {
            return 176;
        }

        /// <summary>
        /// Passes "0.0pt" to setSpecified. getDefault returns the identical string, so the initial
        /// value and the reported default stay equal only if both are edited together.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "0.0pt");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "0.0pt";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public ExtentProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
