/*
 * Describes the string property "retrieve-boundary" with id 166, whose starting value is
 * "page-sequence".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class RetrieveBoundaryProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "retrieve-boundary";
        }

        public override short getId()
        {
            return 166;
        }

        /// <summary>
        /// Hands "page-sequence" to setSpecified. getDefault returns the identical string, so a new
        /// default needs editing in both places to keep the two consistent.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "page-sequence");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "page-sequence";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public RetrieveBoundaryProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
