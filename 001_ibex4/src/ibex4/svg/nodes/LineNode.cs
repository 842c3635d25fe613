namespace ibex4.svg.nodes
{
	/// <summary>
	/// The line element (x1, y1, x2, y2).
	/// </summary>
	internal class LineNode : Node
	{
		public override string getTypeName()
		{
			return "line";
		}

		public override bool getSupportsTransform()
		{
			return true;
		}
	}
}
