/*
 * Pairs a table cell with a count of rows still pending for its rowspan. Clone is shallow, so a
 * clone shares the same cell, and the column getters forward to that cell.
 */
using System;

namespace ibex4.formattingobjects.tables
{
    internal class PendingRowspan: ICloneable
    {
        public FOTableCell cell = null;
        public int rows_pending = 0;
        public Object Clone()
        {
            return MemberwiseClone();
        }
        public int getColumnNumberLowestZeroBased()
        {
            return cell.getColumnNumberLowestZeroBased();
        }
        public int getColumnNumberHighestZeroBased()
        {
            return cell.getColumnNumberHighestZeroBased();
        }
    }
}
