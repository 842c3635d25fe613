namespace ibex4.logical
{
	/// <summary>
	/// Holder for helper functions of the logical (area tree) layer. The PDF primitives import it under
	/// the alias H; none of its callers needs a member yet.
	/// </summary>
	internal static class Helpers
	{
	}
}
