/*
 * Describes the string property "text-align-last" with id 112, whose starting value is "relative".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class TextAlignLastProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "text-align-last";
        }

        public override short getId()
        {
            return 112;
        }

        /// <summary>
        /// Passes "relative" to setSpecified, the same literal getDefault returns. A new default
        /// has to be written in both methods to keep them consistent.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "relative");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "relative";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public TextAlignLastProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
