using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
	/// <summary>
	/// The inherited writing-mode property of SVG text (lr-tb, rl-tb, tb-rl, ...).
	/// </summary>
	internal class WritingModeProperty : StringProperty
	{
		public WritingModeProperty(Node node) : base("writing-mode", node, "lr-tb", Inheritance.INHERITED)
		{
		}
	}
}
