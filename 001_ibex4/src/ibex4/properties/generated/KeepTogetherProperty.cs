/*
 * Describes the "keep-together" property with id 134, built on KeepInherit (with
 * ibex4.properties.compound imported), whose starting value is "auto".
 */
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.properties.compound;

namespace ibex4.properties.generated
{
    internal class KeepTogetherProperty : KeepInherit
    {
        public static string getPropertyName()
        {
            return "keep-together";
        }

        public override short getId()
        {
            return 134;
        }

        /// <summary>
        /// Sets "auto" through setSpecified. getDefault returns the same text, so a new default
        /// needs to be written in both places.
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

        public KeepTogetherProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
