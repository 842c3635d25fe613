/*
 * Describes the string property "retrieve-position" with id 165, whose starting value is
 * "first-starting-within-page".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class RetrievePositionProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "retrieve-position";
        }

        public override short getId()
        {
            return 165;
        }

        /// <summary>
        /// Passes "first-starting-within-page" to setSpecified. getDefault returns the same
        /// literal, so both must change together to keep the initial value and the reported default
        /// equal.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "first-starting-within-page");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "first-starting-within-page";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public RetrievePositionProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
