using ibex4.renderer;
using ibex4.collections;
using ibex4.layout;
using ibex4.utils;

namespace ibex4.interfaces
{
	/// <summary>
	/// This interface is for marking objects that can have partial solutions got.
	/// </summary>
	internal interface SupportsPartialSolutions
	{
		void getPartialSolutions(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number);
	}
}
