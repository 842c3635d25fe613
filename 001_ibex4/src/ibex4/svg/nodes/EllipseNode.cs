namespace ibex4.svg.nodes
{
	/// <summary>
	/// The ellipse element (cx, cy, rx, ry).
	/// </summary>
	internal class EllipseNode : Node
	{
		public override string getTypeName()
		{
			return "ellipse";
		}

		public override bool getSupportsTransform()
		{
			return true;
		}
	}
}
