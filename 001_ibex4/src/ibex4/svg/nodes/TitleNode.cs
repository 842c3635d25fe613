namespace ibex4.svg.nodes
{
	/// <summary>
	/// The title element: a description for people, not drawn.
	/// </summary>
	internal class TitleNode : Node
	{
		public override string getTypeName()
		{
			return "title";
		}

		public override bool getSupportsTransform()
		{
			return false;
		}
	}
}
