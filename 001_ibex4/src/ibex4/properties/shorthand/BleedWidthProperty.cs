using ibex4.constants;
using ibex4.ids;

namespace ibex4.properties.shorthand
{

    /// <summary>  This class implements the bleed-width shorthand, which sets the
	/// bleed on all four sides of a page.
	/// </summary>
	/// <seealso cref="FourPartPropertyExpander">
	/// </seealso>
	/// <seealso cref="TrimWidthProperty">
	/// </seealso>
	internal class BleedWidthProperty : FourPartPropertyExpander
	{
		/// <summary>
		/// The same four bleed ids fill both the top/right/bottom/left slots and the second group
		/// of four, so there are no separate relative ids to set.
		/// </summary>
		public BleedWidthProperty() : base(IIDs.BLEED_TOP, IIDs.BLEED_RIGHT, 
			IIDs.BLEED_BOTTOM,
			IIDs.BLEED_LEFT, 
			IIDs.BLEED_TOP, IIDs.BLEED_RIGHT, 
			IIDs.BLEED_BOTTOM, IIDs.BLEED_LEFT,
			PrecisionLevels.BLEED_WIDTH)
		{
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "ibex:bleed-width";
		}
    }
}
