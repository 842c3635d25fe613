/*
 * Computes column widths from the table's table-column objects. Each column gets a zero-based
 * position from its column-number or the next free number. Fixed widths are stored and totalled,
 * while proportional-column-width columns are queued. Positions left without a width are filled by
 * existing or newly made proportional columns of proportion 1. The space left after the fixed
 * widths is then shared among the queued columns by proportion, and the widths come back indexed
 * by position.
 */
using System;
using System.Text;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;

using ibex4.properties;
using ibex4.logging;
using ibex4.renderer;
using ibex4.regularex;
using ibex4.utils.helpers;

namespace ibex4.utils.columnwidthcalcs
{
    internal class ColumnWidthCalculatorUsingTableColumns : IColumnWidthCalculator
    {
        public int[] calcColumnWidthsImpl(RenderingContext rc, FOTable table, int widthLessIndents, int colCount)
        {
            // Group 1 captures the text inside proportional-column-width(...), for example 2.5.
            // The same regex both classifies widths and later extracts the number.
            var proRegex = rc.getRegexWrapperFactory().make(@"proportional-column-width\((.*)\)");
            var available = widthLessIndents;

            var columns = table.getColumns();
            var fixedIndexes = new ExtendedList<object>();
            var proportionIndexes = new ExtendedList<object>();
            // Indexed by zero-based position. An entry still at 0 or less after the first loop
            // marks a position that needs a proportional width.
            var fixedWidths = new int[colCount];

            var fixedTotal = 0;
            // Number used for a column that declares none: one past the previous column's number,
            // starting at 1. So columns declared as unnumbered, 4 and unnumbered get 1, 4 and 5.
            var nextfree = 1;

            foreach (FOTableColumn col in columns)
            {
                var column_width_prop = col.get(ids.column_width);
                {

                    var colWidth = column_width_prop.getString(col);
                    {

                        var col_num = nextfree;

                        if (col.GetHasProperty(ids.Column_Number))
                        {
                            var cn_a = col.get(ids.Column_Number);

                            col_num = cn_a.getInteger(col);
                        }

                        if (colWidth == null)
                        {
                            {
                                var x = new StringBuilder();
                                x.Append("table-column").Append(" element has no ").Append(constants.Ids.names[ids.column_width]).Append(" attribute");

                                Logger.getLogger().warning(x.ToString());
                            }


                            // A missing width falls back to 3cm and is then handled as a fixed
                            // width.
                            colWidth = "3cm";
                        }

                        if (col_num < 1 || col_num > colCount)
                        {
                            {
                                var x = new StringBuilder();
                                x.Append("table-column").Append(" element has invalid ").Append(constants.Ids.names[ids.Column_Number]).Append(" attribute '").Append(col_num).Append("'");
                                Logger.getLogger().warning(x.ToString());
                            }

                            // A number outside 1..colCount, such as 5 in a three-column table, is
                            // forced to 1 after the warning.
                            col_num = 1;
                        }

                        var col_zero_index = col_num - 1;


                        // The position is stored on the column because the gap-filling and sharing
                        // steps look columns up by it rather than by list order.
                        col.setCorrectColumnNumberZeroBased(col_zero_index);


                        if (proRegex.getIsMatch(colWidth))
                        {
                            proportionIndexes.push_back(col);
                        }
                        else
                        {
                            var mps = column_width_prop.getMps(col);
                            fixedTotal += mps;
                            fixedWidths[col_zero_index] = mps;
                            fixedIndexes.push_back(col);
                        }

                        nextfree = col_num + 1;
                    }
                }
            }

            // For each position without a positive width, an existing column at that position is
            // queued as proportional (only once); otherwise a new column with
            // proportional-column-width(1) is made. With three positions and only the first
            // declared as 5cm, positions 1 and 2 get new columns of proportion 1.
            for (var q = 0; q < fixedWidths.Length; q++)
            {
                if (fixedWidths[q] <= 0)
                {
                    var found = false;
                    var qq = q;

                    foreach (FOTableColumn n in columns)
                    {
                        if (n.getCorrectColumnNumberZeroBased() == qq)
                        {
                            if (!(proportionIndexes.Contains(n)))
                            {
                                proportionIndexes.push_back(n);
                            }
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        var nc_synth = new FOTableColumn(rc);
                        nc_synth.setCorrectColumnNumberZeroBased(qq);
                        proportionIndexes.push_back(nc_synth);
                        var o = rc.getFactory().makeNew(ids.column_width);
                        o.setSpecified(rc, "proportional-column-width(1)");

                        nc_synth.addProperty(ids.column_width, o);
                    }
                }
            }

            if (fixedTotal > available)
            {
                // The flag on the table limits this warning to once per table, and the setting can
                // turn it off.
                if (!(table.getHaveWarnedAboutColumnWidths()))
                {
                    table.setHaveWarnedAboutColumnWidths(true);
                    if (rc.Settings.WarnIfColumnsWiderThanTable)
                    {
                        // The factor converts the stored totals into the centimetre figures shown
                        // in the message, rounded to four places.
                        var ll =
                            // ReSharper disable once RedundantToStringCall
                            table.getXMLLocation() + " fo:table element has fixed width fo:table-column attributes equalling '" + Math.Round(fixedTotal * 3.528e-05F, 4) +
                            "cm', available space is only '" + Math.Round(available * 3.528e-05F, 4) + "cm'";
                        Logger.getLogger().warning(ll);
                    }

                }


                var proportional = false;
                if (proportional)
                {
                    var scale = (float) available / fixedTotal;

                    foreach (FOTableColumn n in fixedIndexes)
                    {
                        var column_width_prop = n.get(ids.column_width);
                        var mps = column_width_prop.getMps(n);
                        fixedTotal -= mps;
                        mps = (int) (mps * scale);
                        var index = n.getCorrectColumnNumberZeroBased();
                        if (index >= 0 && index < fixedWidths.Length)
                        {
                            fixedWidths[index] = mps;
                        }
                        fixedTotal += mps;
                        column_width_prop.setMps(mps);
                    }
                }
            }

            // Space left for proportional columns. It is negative when fixed widths overflow,
            // which only logs a warning.
            var remainingSpace = available - fixedTotal;
            if ((remainingSpace < 0) && (proportionIndexes.Count > 0))
            {
                // ReSharper disable once RedundantToStringCall
                Logger.getLogger().warning("table element has fixed width table-column attributes equalling '" + fixedTotal.ToString() + "', available space is only '" + available.ToString() + "' and proportional width columns have no available space");
            }


            if (proportionIndexes.Count > 0)
            {
                var totalProportion = 0F;

                foreach (FOTableColumn n in proportionIndexes)
                {
                    var proportion = n.get(ids.column_width).getString(n);

                    // A proportion that cannot be extracted or parsed is logged as severe and is
                    // not added to totalProportion.
                    try
                    {
                        var ss = proRegex.execute(proportion).value(0, 1);

                        // This may throw an exception ...
                        var prop = Convert.ToSingle(ss, ByteHelper.NZFormat);

                        n.setProportion(prop);
                        totalProportion += prop;
                    }
                    catch (Exception)
                    {
                        Logger.getLogger().severe("Failed to extract column proportion from '" + proportion + "'");
                    }
                }

                // Each queued column gets remainingSpace times its share, truncated: with 9000
                // remaining and proportions 1 and 2, the columns get 3000 and 6000. If the total
                // is 0, proportional positions keep what the first loop stored.
                if (totalProportion > 0.0F)
                {
                    foreach (FOTableColumn n in proportionIndexes)
                    {
                        var proportion = n.getProportion();
                        var widthFraction = proportion / totalProportion;

                        if (n.getCorrectColumnNumberZeroBased() < fixedWidths.Length)
                        {
                            fixedWidths[n.getCorrectColumnNumberZeroBased()] = (int) ((widthFraction * remainingSpace));
                        }
                    }
                }
            }

            return fixedWidths;
        }
    }
}
