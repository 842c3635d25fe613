namespace ibex4.constants
{
	/// <summary>
	/// Property ids under the names the span-aware formatter and visitor use.
	/// </summary>
	internal static class eProperty
	{
		public const short SPAN = Ids.SPAN;
	}
}
