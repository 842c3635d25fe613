/*
 * Describes the "column-count" property with id 174, built on NumberInherit, whose starting value
 * is "1".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class ColumnCountProperty : NumberInherit
    {
        public static string getPropertyName()
        {
            return "column-count";
        }

        public override short getId()
        {
            return 174;
        }

        /// <summary>
        /// The number is handed over as the text "1", and interpreting it is left to NumberInherit.
        /// getDefault returns the same text, so keep the two literals equal.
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

        public ColumnCountProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
