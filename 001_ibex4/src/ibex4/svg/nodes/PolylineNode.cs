namespace ibex4.svg.nodes
{
	/// <summary>
	/// The polyline element: an open shape through its points.
	/// </summary>
	internal class PolylineNode : Node
	{
		public override string getTypeName()
		{
			return "polyline";
		}

		public override bool getSupportsTransform()
		{
			return true;
		}
	}
}
