namespace ibex4.svg.nodes
{
	/// <summary>
	/// The a element: a link around its children, drawn as a group.
	/// </summary>
	internal class ANode : Node
	{
		public override string getTypeName()
		{
			return "a";
		}

		public override bool getSupportsTransform()
		{
			return true;
		}
	}
}
