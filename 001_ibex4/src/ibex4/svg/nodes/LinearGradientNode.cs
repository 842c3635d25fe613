namespace ibex4.svg.nodes
{
	/// <summary>
	/// The linearGradient element: x1, y1, x2, y2 (fractions of the bounding box by default), its stops as children.
	/// </summary>
	internal class LinearGradientNode : Node
	{
		public override string getTypeName()
		{
			return "linearGradient";
		}
	}
}
