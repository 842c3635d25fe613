using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
	/// <summary>
	/// The inherited direction property of SVG text (ltr or rtl).
	/// </summary>
	internal class DirectionProperty : StringProperty
	{
		public DirectionProperty(Node node) : base("direction", node, "ltr", Inheritance.INHERITED)
		{
		}
	}
}
