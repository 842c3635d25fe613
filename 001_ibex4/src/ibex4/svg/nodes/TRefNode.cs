namespace ibex4.svg.nodes
{
	/// <summary>
	/// The tref element: stands for the text of the text element that xlink:href names.
	/// </summary>
	internal class TRefNode : Node
	{
		public override string getTypeName()
		{
			return "tref";
		}

		public override bool getSupportsTransform()
		{
			return false;
		}
	}
}
