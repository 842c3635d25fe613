using System;

using ibex4.svg.nodes;

namespace ibex4.collections
{
	/// <summary>
	/// Selects the SVG tspan nodes among the children of an SVG text node.
	/// </summary>
	internal class ListSelectorIsTspan : ListSelector
	{
		public ListSelectorIsTspan()
		{
		}

		public override bool include_in_subset(object test)
		{
			return test is TSpanNode;
		}
	}
}
