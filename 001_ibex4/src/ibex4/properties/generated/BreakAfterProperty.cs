/*
 * Describes the string property "break-after" with id 132, whose starting value is the keyword
 * "auto".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class BreakAfterProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "break-after";
        }

        public override short getId()
        {
            return 132;
        }

        /// <summary>
        /// Passes "auto" to setSpecified. This is the literal getDefault also returns, so the two
        /// stay in step only if both are edited together.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "auto");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "auto";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public BreakAfterProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
