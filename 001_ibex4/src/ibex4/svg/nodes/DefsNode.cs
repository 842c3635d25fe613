namespace ibex4.svg.nodes
{
	/// <summary>
	/// The defs element: holds elements referenced elsewhere (gradients, symbols, markers); never drawn where it stands.
	/// </summary>
	internal class DefsNode : Node
	{
		public override string getTypeName()
		{
			return "defs";
		}

		public override bool getSupportsTransform()
		{
			return false;
		}
	}
}
