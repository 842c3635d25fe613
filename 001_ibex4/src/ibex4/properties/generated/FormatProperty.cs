/*
 * Describes the string property "format" with id 169, whose starting value is "1".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class FormatProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "format";
        }

        public override short getId()
        {
            return 169;
        }

        /// <summary>
        /// The value "1" is stored as text by a StringProperty and is not treated as a number here.
        /// getDefault returns the same literal, so keep them matched.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "1");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "1";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public FormatProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
