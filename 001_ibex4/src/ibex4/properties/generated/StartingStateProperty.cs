/*
 * Describes the property "starting-state" with id 158, built directly on Property, whose starting
 * value is "show".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class StartingStateProperty : Property
    {
        public static string getPropertyName()
        {
            return "starting-state";
        }

        public override short getId()
        {
            return 158;
        }

        /// <summary>
        /// Hands "show" to setSpecified, the same literal getDefault returns. Change both together
        /// so the initial value and the reported default agree.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "show");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "show";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public StartingStateProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
