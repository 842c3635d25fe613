namespace ibex4.svg.nodes
{
	/// <summary>
	/// The circle element (cx, cy, r).
	/// </summary>
	internal class CircleNode : Node
	{
		public override string getTypeName()
		{
			return "circle";
		}

		public override bool getSupportsTransform()
		{
			return true;
		}
	}
}
