using ibex4.constants;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Ids of the properties the PDF writers read from the objects they write.
	/// </summary>
	internal static class PropertyNames
	{
		/// <summary>the overflow property (visible, hidden, scroll, ...)</summary>
		public const short OVERFLOW = Ids.OVERFLOW;
	}
}
