namespace ibex4.svg.nodes
{
	/// <summary>
	/// The metadata element: not drawn.
	/// </summary>
	internal class MetadataNode : Node
	{
		public override string getTypeName()
		{
			return "metadata";
		}

		public override bool getSupportsTransform()
		{
			return false;
		}
	}
}
