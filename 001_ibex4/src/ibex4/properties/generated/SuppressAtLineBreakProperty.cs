/*
 * Describes the string property "suppress-at-line-break" with id 118, whose starting value is
 * "auto".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class SuppressAtLineBreakProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "suppress-at-line-break";
        }

        public override short getId()
        {
            return 118;
        }

        /// <summary>
        /// Sets "auto" through setSpecified. getDefault returns the identical literal, so editing
        /// only one would leave the initial value and the reported default out of step.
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

        public SuppressAtLineBreakProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
