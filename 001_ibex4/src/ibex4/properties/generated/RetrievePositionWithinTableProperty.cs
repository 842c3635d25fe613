/*
 * Describes the string property "retrieve-position-within-table" with id 167, whose starting value
 * is "first-starting-within-table".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class RetrievePositionWithinTableProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "retrieve-position-within-table";
        }

        public override short getId()
        {
            return 167;
        }

        /// <summary>
        /// Sets "first-starting-within-table" through setSpecified, identical to what getDefault
        /// returns. Updating only one would let the initial value and the reported default diverge.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "first-starting-within-table");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "first-starting-within-table";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public RetrievePositionWithinTableProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
