/*
 * Describes the string property "white-space-collapse" with id 114, whose starting value is
 * "true".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class WhiteSpaceCollapseProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "white-space-collapse";
        }

        public override short getId()
        {
            return 114;
        }

        /// <summary>
        /// "true" is passed as text, not as a bool, because this is a StringProperty. getDefault
        /// returns the same literal, so keep the two identical.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "true");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "true";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public WhiteSpaceCollapseProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
