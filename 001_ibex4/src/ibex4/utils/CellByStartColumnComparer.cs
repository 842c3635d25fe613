/*
 * Orders table cells by lowest zero-based start column in ascending order, returning 0 at once for
 * the same reference.
 */
namespace ibex4.utils
{
    using ibex4.formattingobjects.tables;

    /// <summary>
    /// used with array.sort
    /// </summary>
    internal class CellByStartColumnComparer : System.Collections.Generic.IComparer<FOTableCell>
    {
        public int Compare(FOTableCell o1, FOTableCell o2)
        {
            if (o1 == o2)
            {
                return 0;
            }
            // The difference of the two column indices gives the sign: a cell at column 1 against
            // one at column 3 returns -2, so the first sorts earlier.
            return o1.getColumnNumberLowestZeroBased() - o2.getColumnNumberLowestZeroBased();
        }
    }
}
