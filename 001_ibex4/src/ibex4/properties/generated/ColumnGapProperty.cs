/*
 * Describes the "column-gap" property with id 175, a LengthPercentage that starts at "12pt".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class ColumnGapProperty : LengthPercentage
    {
        public static string getPropertyName()
        {
            return "column-gap";
        }

        public override short getId()
        {
            return 175;
        }

        /// <summary>
        /// Sets "12pt", the same text getDefault returns. Edit both together.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "12pt");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "12pt";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Tells the LengthPercentage base that percentage values of this property are tied to
        /// ePercentRefersTo.width.
        /// </summary>
        public ColumnGapProperty(ibex4.renderer.RenderingContext rc) : base(rc, ePercentRefersTo.width)
        {
        }
    }
}
