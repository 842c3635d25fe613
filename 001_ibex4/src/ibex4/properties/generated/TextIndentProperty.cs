/*
 * Describes the "text-indent" property with id 113, a LengthPercentageInherit that starts at
 * "0pt".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class TextIndentProperty : LengthPercentageInherit
    {
        public static string getPropertyName()
        {
            return "text-indent";
        }

        public override short getId()
        {
            return 113;
        }

        /// <summary>
        /// Sets "0pt", the same text getDefault returns, so edit both together.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "0pt");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "0pt";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Tells the base that percentage values of this property are tied to
        /// ePercentRefersTo.width, as ColumnGapProperty does.
        /// </summary>
        public TextIndentProperty(ibex4.renderer.RenderingContext rc) : base(rc, ePercentRefersTo.width)
        {
        }
    }
}
