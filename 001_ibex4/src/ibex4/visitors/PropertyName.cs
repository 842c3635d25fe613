using ibex4.constants;

namespace ibex4.visitors
{
	/// <summary>
	/// Property ids under the names the footnote keep visitor uses: it reads the keep-together of an anchor.
	/// </summary>
	internal static class PropertyName
	{
		public const short KEEP_TOGETHER_WITHIN_LINE = Ids.KEEP_TOGETHER;
	}
}
