namespace ibex4.constants
{
	/// <summary>
	/// Ids of the components of a compound property, as the inline space resolver reads them.
	/// </summary>
	internal static class eTreeNode
	{
		// the precedence component of a space (space-start, space-end)
		public const short SpaceProperty = Ids.PRECEDENCE;
	}
}
