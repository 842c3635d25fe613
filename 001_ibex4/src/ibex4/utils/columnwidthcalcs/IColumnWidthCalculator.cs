using ibex4.formattingobjects.tables;
using ibex4.renderer;

namespace ibex4.utils.columnwidthcalcs
{
	/// <summary>
	/// This is here so that there can be multiple column width calcualtion algorithms.
	/// 
	/// Call calcColumnWidthsImpl.
	/// </summary>
	internal interface IColumnWidthCalculator
	{
		int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int widthLessIndents, int colCount);
	}
}
