/*
 * Computes automatic table column widths. It gathers per-column AutoData from table-column widths
 * and a limited number of header and body rows. It then sets each column to at least its specified
 * minimum, its longest word and a settings minimum. Spare width goes to columns whose full text is
 * wider, split in proportion to text width and then evenly. Overflow is shrunk from the widest
 * columns, and if that fails or any column ends up too narrow, it falls back to equal widths.
 * m_data and the abort flag are shared between the methods and reset on each calcColumnWidthsImpl
 * call.
 */
namespace ibex4.utils.columnwidthcalcs
{
    using System;
    using System.Text;
    using ibex4.constants;
    using ibex4.logging;
    using ibex4.formattingobjects;
    using ibex4.formattingobjects.tables;
    using ibex4.properties;
    using ibex4.renderer;

    internal class ColumnWidthCalculatorAuto : IColumnWidthCalculator
    {
        /// <summary>
        /// Property ids used to read column number, column width and the table's minimum inline
        /// dimension.
        /// </summary>
        private const short COLUMN_NUMBER = 198;
        private const short COLUMN_WIDTH = 199;
        private const short INLINE_PROGRESSION_DIMENSION_MINIMUM = 66;

        /// <summary>
        /// When true, calcColumnWidthsImpl drops the measured widths and gives every column an
        /// equal share.
        /// </summary>
        private bool m_abort_auto_format_use_proportional;
        /// <summary>
        /// One entry per column, indexed by zero-based column; rebuilt on every calculateData call.
        /// </summary>
        private AutoData[] m_data;

        /// <summary>
        /// Columns without a column-number attribute take the position after the previous one,
        /// starting at 1. Each explicit non-auto width becomes both the minimum and maximum
        /// specified width of its column.
        /// </summary>
        private void getValuesFromTableColumns(ExtendedList<object> columns, int col_count, FOTable table)
        {
            int current = 1;
            foreach (FOTableColumn col in columns)
            {
                int column = current;

                if (col.GetHasProperty(COLUMN_NUMBER))
                {
                    Property prop = col.get(COLUMN_NUMBER);
                    column = prop.getInteger(col);
                }
                // An out-of-range column number is logged as a warning and replaced by column 1,
                // so its width lands on the first column.
                if (column < 1 || column > col_count)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("table-column").Append(" element has invalid ").Append(Ids.names[COLUMN_NUMBER]).Append(" attribute '").Append(column).Append("'");
                    Logger.getLogger().warning(sb.ToString());
                    column = 1;
                }
                int zero_based_column = column - 1;

                if (col.GetHasProperty(COLUMN_WIDTH))
                {
                    Property p = col.get(COLUMN_WIDTH);
                    if (p != null && !p.getIsAuto(col))
                    {
                        if (zero_based_column >= 0 && zero_based_column < m_data.Length)
                        {
                            m_data[zero_based_column].maximum_width_specified = p.getMps(table);
                            m_data[zero_based_column].minimum_width_specified = m_data[zero_based_column].maximum_width_specified;
                        }
                    }
                }
                // Numbering continues from the resolved column, so an explicit column-number of 3
                // makes the next unnumbered column 4.
                current = column + 1;
            }
        }

        /// <summary>
        /// Builds m_data by first setting every column's maximum width to the full available width.
        /// Explicit table-column widths are applied next, then up to the configured number of
        /// header rows. Body rows come last, under one shared row budget across all bodies.
        /// </summary>
        private void calculateData(RenderingContext rc, FOTable table, int widthLessIndents, int col_count)
        {
            m_data = new AutoData[col_count];
            for (int i = 0; i < col_count; i++)
            {
                m_data[i] = new AutoData();
                m_data[i].maximum_width = widthLessIndents;
            }
            ExtendedList<object> columns_property = table.getColumns();
            if (!ExtendedList<object>.empty(columns_property)) this.getValuesFromTableColumns(columns_property, col_count, table);
            // Header rows are read only when the setting is above zero, and they do not count
            // against the body row budget.
            if (rc.Settings.AutoLayoutHeaderRowsToConsider > 0)
            {
                FOTableHeader head = table.getHeader();
                if (head != null) this.consider(rc, head, rc.Settings.AutoLayoutHeaderRowsToConsider);
            }

            if (m_abort_auto_format_use_proportional) return;
            int consider_max_rows_from_count = 0;
            foreach (FOTableBody body in table)
            {
                body.calcTraits();

                // Each body receives what is left of the budget; for example, with a budget of 10
                // and 6 rows used in the first body, the second body may read 4.
                consider_max_rows_from_count += this.consider(rc, body, rc.Settings.AutoLayoutBodyRowsToConsider - consider_max_rows_from_count);
                if (consider_max_rows_from_count >= rc.Settings.AutoLayoutBodyRowsToConsider) break;
                if (m_abort_auto_format_use_proportional) return;
            }
        }

        /// <summary>
        /// Returns one width per column in the units used by the AutoData values. Each width starts
        /// at the largest of the specified minimum, the longest word and the settings minimum, and
        /// is then adjusted as described below.
        /// </summary>
        public int[] calcColumnWidthsImpl(
            RenderingContext rc, 
            ibex4.formattingobjects.tables.FOTable table, 
            int available_width_less_indents, 
            int colCount)
        {
            m_abort_auto_format_use_proportional = false;
            int[] result = new int[colCount];
            int total = 0;
            int total_all_words_mps = 0;
            if (!m_abort_auto_format_use_proportional)
            {
                this.calculateData(rc, table, available_width_less_indents, colCount);
                for (int i = 0; i < colCount; i++)
                {
                    int width = 0;
                    width = Math.Max(width, m_data[i].minimum_width_specified);
                    width = Math.Max(width, m_data[i].longest_word_mps);
                    // The points setting is multiplied by 1000 to match the scale of the other
                    // width values.
                    result[i] = Math.Max(width, rc.Settings.AutoLayoutMinWidthPts * 1000);
                    // total at this point is the sum of the specified minimums only; it decides
                    // below whether there is room to expand.
                    total += m_data[i].minimum_width_specified;
                    total_all_words_mps += m_data[i].all_words_mps;
                }
            }
            // With zero columns m_data is empty, so the equal-width fallback runs and returns an
            // empty array.
            if (m_data == null || m_data.Length == 0)
            {
                m_abort_auto_format_use_proportional = true;
            }

            bool only_one_column = false;
            // Finds whether any body row has only fixed-width, single-span cells; if one does, the
            // width expansion below is skipped.
            if (!m_abort_auto_format_use_proportional && total < available_width_less_indents)
            {
                if (table.getRowCountInAllBodies() > 0)
                {
                    foreach(FOTableBody body in table)
                    {
                        if (only_one_column)
                        {
                            break;
                        }
                        foreach(FOTableRow row in body)
                        {
                            if (only_one_column)
                            {
                                break;
                            }
                            only_one_column = row.allCellsHaveFixedWidthColspanEqualsOne();
                            if (only_one_column)
                            {
                                // uses a heuristic of when one of the displayed rows consists
                                // of block progression datacells of fixed width and 
                                // colspan equal to one. 
                                // Assumes this to mean column-width widths and that a
                                // simpler layout is to be used.
                                break;
                            }
                        }
                    }
                }
            }
            if (!m_abort_auto_format_use_proportional && total < available_width_less_indents && !only_one_column)
            {
                for (int i = 0; i < m_data.Length; i++)
                {
                    // A column is marked to expand only when its full text is wider than its
                    // current width; each branch adds its width to total.
                    if (m_data[i].all_words_mps > result[i])
                    {
                        total += result[i];
                        m_data[i].expand = true;
                    }
                    else
                    {
                        total += result[i];
                        m_data[i].expand = false;
                    }
                }

                int leftover = available_width_less_indents - total;
                for (int i = 0; i < colCount; i++)
                {
                    if (m_data[i].expand)
                    {
                        // Leftover is shared in proportion to each expanding column's text width
                        // and capped at that text width. For example, with leftover 20000, a 30000
                        // share of 60000 total text and a current width 8000, the column gets
                        // 18000.
                        float percent = (float)m_data[i].all_words_mps / total_all_words_mps;
                        int extra = (int)(leftover * percent) + result[i];
                        if (extra > m_data[i].all_words_mps)
                        {
                            extra = m_data[i].all_words_mps;
                        }
                        result[i] = extra;
                    }
                }

                // Any width still unused is split evenly over all columns, with integer division;
                // for example, 1000 over 3 columns adds 333 each.
                int rightover = available_width_less_indents;
                for (int i = 0; i < result.Length; i++)
                {
                    rightover -= result[i];
                }
                if ((rightover > 0) && (result.Length > 0))
                {
                    rightover /= result.Length;

                    for (int i = 0; i < result.Length; i++)
                    {
                        result[i] += rightover;
                    }
                }
                else
                {
                    if (rightover < 0)
                    {
                        // Shrinking starts with the columns wider than this percentage of the
                        // total. Each takes off up to 25% of its width until the overflow is gone.
                        // When no column qualifies, the threshold drops by 1; below 2, or after
                        // 100 rounds, the method falls back to equal widths.
                        float okForShrinkPct = rc.Settings.AutoLayoutOnOverflowReduceIfWiderThanPct;
                        int iterations = 0;
                        while (true)
                        {
                            int totalwidth = 0;
                            for (int i = 0; i < result.Length; i++)
                            {
                                totalwidth += result[i];
                            }
                            int toshrink = totalwidth - available_width_less_indents;
                            if (toshrink <= 0)
                            {
                                break;
                            }
                            ExtendedList<Int32> consider = new ExtendedList<Int32>();
                            for (int i = 0; i < result.Length; i++)
                            {
                                float percent = (float)result[i] / (float)totalwidth * 100;
                                if (percent > okForShrinkPct)
                                {
                                    consider.push_back(i);
                                }
                            }
                            if (consider.empty())
                            {
                                okForShrinkPct -= 1;
                                if (okForShrinkPct < 2) // width percentage
                                {
                                    m_abort_auto_format_use_proportional = true;
                                    break;
                                }
                            }
                            else
                            {
                                foreach (int col in consider)
                                {
                                    int canShrink = (int)(result[col] * 0.25f);
                                    if (canShrink > toshrink)
                                    {
                                        canShrink = toshrink;
                                    }
                                    result[col] -= canShrink;
                                    toshrink -= canShrink;
                                    if (toshrink <= 0)
                                    {
                                        break;
                                    }
                                }
                            }
                            iterations++;
                            if (iterations >= 100) // bailout if we are looping too much
                            {
                                m_abort_auto_format_use_proportional = true;
                                break;
                            }
                        }
                        // After shrinking, any column narrower than the table's minimum inline
                        // dimension times the settings multiplier forces the equal-width fallback.
                        int minwidth = table.get(INLINE_PROGRESSION_DIMENSION_MINIMUM).getMps(table);
                        minwidth *= rc.Settings.AutoFormatMinWidthMultipler;
                        for (int i = 0; i < result.Length; i++)
                        {
                            if (result[i] < minwidth)
                            {
                                m_abort_auto_format_use_proportional = true;
                            }
                        }
                    }
                }
            }
            if (m_abort_auto_format_use_proportional)
            {
                // The fallback divides the available width evenly with integer division; for
                // example, 100000 over 3 columns gives 33333 each. Zero columns yields 0.
                int equal_width = available_width_less_indents;
                if (colCount == 0)
                {
                    equal_width = 0;
                }
                else
                {
                    equal_width = equal_width / colCount;
                }
                for (int i = 0; i < colCount; i++)
                {
                    result[i] = equal_width;
                }
            }
            return result;
        }


        /// <summary>
        /// Spreads a spanning cell's measurements over its columns; for example, a longest word of
        /// 9000 with colspan 3 becomes 3000 per column. A colspan of 1 or less leaves the data
        /// unchanged.
        /// </summary>
        public static void divideAutoDataByColspan(AutoData cell_data, int colspan)
        {
            if (colspan > 1)
            {
                cell_data.all_words_mps /= colspan;
                cell_data.longest_word_mps /= colspan;

                cell_data.maximum_width_specified /= colspan;
                cell_data.minimum_width_specified /= colspan;
            }
        }
        /// <summary>
        /// Merges up to maxRowsToConsider rows of the body into m_data by taking the per-column
        /// maximum of each cell's measurements. It returns how many rows were read, and stops early
        /// after a row whose cells all have fixed width and span one.
        /// </summary>
        private int consider(RenderingContext rc, FOTableBody body, int maxRowsToConsider)
        {
            int considered = 0;
            foreach (FOTableRow row in body)
            {
                // Traits are calculated before the budget check, so the row that ends the loop is
                // also calculated.
                row.calcTraits();

                if (considered >= maxRowsToConsider)
                {
                    break;
                }
                considered++;
                foreach (FOTableCell cell in row)
                {
                    int start_column = cell.getColumnNumberLowestZeroBased();
                    int colspan = cell.getColspan();
                    // Cells starting outside the known columns are skipped and add nothing to
                    // m_data.
                    if ((start_column < 0) || start_column >= m_data.Length)
                    {
                        continue;
                    }
                    AutoData cell_data = (AutoData)cell.getCalculateAutoData(rc, 0);

                    // Border and padding are added to the longest word before it is divided by
                    // colspan, so each spanned column carries its share of them.
                    int pb = cell.getBorderAndPaddingInline();

                    cell_data.longest_word_mps += pb;

                    colspan = Math.Max(1, colspan);

                    divideAutoDataByColspan(cell_data, colspan);

                    // The loop stops at the last column, so a span past the table's end only
                    // updates the columns that exist.
                    for (int i = start_column; (i < m_data.Length) && (i < start_column + colspan); i++)
                    {
                        m_data[i].maximum_width_specified = Math.Max(m_data[i].maximum_width_specified, cell_data.maximum_width_specified);
                        m_data[i].minimum_width_specified = Math.Max(m_data[i].minimum_width_specified, cell_data.minimum_width_specified);
                        m_data[i].all_words_mps = Math.Max(m_data[i].all_words_mps, cell_data.all_words_mps);
                        m_data[i].longest_word_mps = Math.Max(m_data[i].longest_word_mps, cell_data.longest_word_mps);
                    }
                }

                // The row is counted and merged before this early stop, so the returned count
                // includes it.
                bool only_one_column = row.allCellsHaveFixedWidthColspanEqualsOne();
                if (only_one_column)
                {
                    // uses a heuristic of when one of the displayed rows consists
                    // of block progression datacells of fixed width and 
                    // colspan equal to one. 
                    // Assumes this to mean column-width widths and that a
                    // simpler layout is to be used.
                    break;
                }
            }
            return considered;
        }
    }
}
