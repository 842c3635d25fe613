/*
 * Splits the width evenly over colCount columns by integer division, dropping the remainder. For
 * example, 1000 over 3 gives 333 each with 1 left unassigned, and a colCount of 0 returns an empty
 * array.
 */
using ibex4.formattingobjects.tables;
using ibex4.renderer;

namespace ibex4.utils.columnwidthcalcs
{
    internal class ColumnWidthCalculatorFixedNoTableColumns : IColumnWidthCalculator
    {
        public int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int widthLessIndents, int colCount)
        {
            var width_to_apportion = widthLessIndents;
            int[] colWidths = new int[colCount];
            if (colCount > 0)
            {
                var xx = widthLessIndents / colCount;

                for (var i = 0; i < colCount; i++)
                {
                    colWidths[i] = xx;
                }
            }

            return colWidths;
        }

    }
}
