using ibex4.collections;
using ibex4.constants;
using ibex4.regions;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// fo:float with float="left|right|start|end|inside|outside": placed at the side of its reference area,
	/// beside the anchor's line; the blocks it overlaps are narrowed by LayoutManager.
	/// </summary>
	internal class FOFloat_Side : FOFloatBase
	{
		public FOFloat_Side(RenderingContext rc, float_style style, string specified_style)
			: base(rc, style, specified_style)
		{
		}

		/// <summary>
		/// a side float is kept whole beside its anchor: nothing of it is split off to the next area
		/// </summary>
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack,
			FORegion region, layout.Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
		{
			return null;
		}
	}
}
