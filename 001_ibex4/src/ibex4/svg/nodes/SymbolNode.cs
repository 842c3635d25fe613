namespace ibex4.svg.nodes
{
	/// <summary>
	/// The symbol element: a template drawn only through use, with its own viewBox.
	/// </summary>
	internal class SymbolNode : Node
	{
		public override string getTypeName()
		{
			return "symbol";
		}

		public override bool getSupportsTransform()
		{
			return false;
		}
	}
}
