/*
 * Describes the string property "retrieve-boundary-within-table" with id 168, whose starting value
 * is "table".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class RetrieveBoundaryWithinTableProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "retrieve-boundary-within-table";
        }

        public override short getId()
        {
            return 168;
        }

        /// <summary>
        /// Sets "table" through setSpecified, matching what getDefault returns. If only one literal
        /// were changed, the initial value and the reported default would no longer match.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "table");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "table";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public RetrieveBoundaryWithinTableProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
