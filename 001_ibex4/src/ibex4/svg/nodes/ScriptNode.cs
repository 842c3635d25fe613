namespace ibex4.svg.nodes
{
	/// <summary>
	/// The script element: scripts do not run in a PDF, so it is kept and never drawn.
	/// </summary>
	internal class ScriptNode : UnsupportedNode
	{
		public override string getTypeName()
		{
			return "script";
		}
	}
}
