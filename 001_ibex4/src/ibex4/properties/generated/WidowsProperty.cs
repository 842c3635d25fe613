/*
 * Describes the "widows" property with id 138, built on IntegerInherit, whose starting value is
 * "2".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class WidowsProperty : IntegerInherit
    {
        public static string getPropertyName()
        {
            return "widows";
        }

        public override short getId()
        {
            return 138;
        }

        /// <summary>
        /// The integer is passed as the text "2", and turning it into a number is left to
        /// IntegerInherit. getDefault returns the same string, so keep them equal.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "2");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "2";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public WidowsProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
