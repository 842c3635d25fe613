namespace ibex4.svg.nodes
{
	/// <summary>
	/// The mask element: not drawn where it stands.
	/// </summary>
	internal class MaskNode : Node
	{
		public override string getTypeName()
		{
			return "mask";
		}

		public override bool getSupportsTransform()
		{
			return false;
		}
	}
}
