/*
 * Describes the string property "text-decoration-overline" with id 120, whose starting value is
 * the empty string.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class TextDecorationOverlineProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "text-decoration-overline";
        }

        public override short getId()
        {
            return 120;
        }

        /// <summary>
        /// Sets the empty string through setSpecified, the same value getDefault returns. If either
        /// is changed, the other needs the same edit to stay consistent.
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

        public TextDecorationOverlineProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
