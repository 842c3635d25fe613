/*
 * Describes the string property "text-align" with id 111, whose starting value is "start".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class TextAlignProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "text-align";
        }

        public override short getId()
        {
            return 111;
        }

        /// <summary>
        /// Sets "start" through setSpecified, matching getDefault. Both literals must change
        /// together for the initial value and the reported default to agree.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "start");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "start";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public TextAlignProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
