/*
 * Describes the string property "line-stacking-strategy" with id 108, whose starting value is
 * "max-height".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class LineStackingStrategyProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "line-stacking-strategy";
        }

        public override short getId()
        {
            return 108;
        }

        /// <summary>
        /// Sets "max-height" through setSpecified. getDefault returns the identical literal, so
        /// updating only one would leave the initial value and the reported default out of step.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "max-height");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "max-height";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public LineStackingStrategyProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
