/*
 * Describes the string property "text-decoration-underline" with id 119, whose starting value is
 * the empty string.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class TextDecorationUnderlineProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "text-decoration-underline";
        }

        public override short getId()
        {
            return 119;
        }

        /// <summary>
        /// Hands the empty string to setSpecified, identical to what getDefault returns. The two
        /// literals must stay the same so the initial value and the reported default agree.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public TextDecorationUnderlineProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
