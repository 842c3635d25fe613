using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{

    /// <summary>  This class implements the trim-width shorthand, which sets the
	/// trim on all four sides of a page.
	/// </summary>
	/// <seealso cref="FourPartPropertyExpander">
	/// </seealso>
	/// <seealso cref="BleedWidthProperty">
	/// </seealso>
    internal class TrimWidthProperty : FourPartPropertyExpander
	{
		/// <summary>
		/// The four trim ids are passed twice, each time in top, right, bottom, left order, with
		/// the precision level used for values this shorthand sets.
		/// </summary>
		public TrimWidthProperty() : base(IIDs.TRIM_TOP, IIDs.TRIM_RIGHT, IIDs.TRIM_BOTTOM,
			IIDs.TRIM_LEFT, IIDs.TRIM_TOP, IIDs.TRIM_RIGHT, IIDs.TRIM_BOTTOM,
			IIDs.TRIM_LEFT, PrecisionLevels.TRIM_WIDTH)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "ibex:trim-width";
		}
    }
}
