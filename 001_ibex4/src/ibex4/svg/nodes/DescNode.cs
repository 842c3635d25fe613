namespace ibex4.svg.nodes
{
	/// <summary>
	/// The desc element: a description for people, not drawn.
	/// </summary>
	internal class DescNode : Node
	{
		public override string getTypeName()
		{
			return "desc";
		}

		public override bool getSupportsTransform()
		{
			return false;
		}
	}
}
