/*
 * Describes the string property "white-space-treatment" with id 110, whose starting value is
 * "ignore-if-surrounding-linefeed".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class WhiteSpaceTreatmentProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "white-space-treatment";
        }

        public override short getId()
        {
            return 110;
        }

        /// <summary>
        /// Hands "ignore-if-surrounding-linefeed" to setSpecified, the same literal getDefault
        /// returns. Both must change together, or the initial value and the reported default will
        /// differ.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "ignore-if-surrounding-linefeed");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "ignore-if-surrounding-linefeed";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public WhiteSpaceTreatmentProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
