using ibex4.constants;

namespace ibex4.logical
{
	/// <summary>
	/// Property ids under the names DocumentBase uses; each is the id that Ids gives the property.
	/// </summary>
	internal static class PropertyInformation
	{
		public const short font_family = Ids.FONT_FAMILY;
	}
}
