/*
 * Describes the "keep-with-next" property with id 135, built on KeepInherit, whose starting value
 * is "auto".
 */
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties.compound;

namespace ibex4.properties.generated
{
    internal class KeepWithNextProperty : KeepInherit
    {
        public static string getPropertyName()
        {
            return "keep-with-next";
        }

        public override short getId()
        {
            return 135;
        }

        /// <summary>
        /// Passes "auto" to setSpecified, identical to what getDefault returns. Change both
        /// together so the initial value and the reported default agree.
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

        public KeepWithNextProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
