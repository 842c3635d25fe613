/*
 * Describes the string property "reference-orientation" with id 141, whose starting value is "0".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class ReferenceOrientationProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "reference-orientation";
        }

        public override short getId()
        {
            return 141;
        }

        /// <summary>
        /// Although "0" looks numeric, this is a StringProperty and the value is passed as text.
        /// getDefault returns the same literal, so change both together.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "0");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "0";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public ReferenceOrientationProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
