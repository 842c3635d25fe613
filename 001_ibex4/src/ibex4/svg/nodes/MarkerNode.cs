namespace ibex4.svg.nodes
{
	/// <summary>
	/// The marker element: graphics drawn at the vertices of paths that reference it (marker-start, marker-mid, marker-end); never drawn where it stands.
	/// </summary>
	internal class MarkerNode : Node
	{
		public override string getTypeName()
		{
			return "marker";
		}

		public override bool getSupportsTransform()
		{
			return false;
		}
	}
}
