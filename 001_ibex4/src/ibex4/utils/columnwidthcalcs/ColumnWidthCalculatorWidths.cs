/*
 * Derives column widths from inline-progression-dimension values on the cells of the first table
 * body, laying cells onto a grid that follows colspan and rowspan. A width from a single-column
 * cell is final, a width from a spanning cell is split evenly over its columns, and an unknown
 * column becomes proportional. The results are added to the table as table-column objects and
 * passed to ColumnWidthCalculatorUsingTableColumns for the final sharing. A table with no first
 * row goes to the automatic calculator instead.
 */
using System;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logging;
using ibex4.utils.helpers;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.constants;

using ByteHelper = ibex4.utils.helpers.ByteHelper;

namespace ibex4.utils.columnwidthcalcs
{
    internal class ColumnWidthCalculatorWidths : IColumnWidthCalculator
    {
        public int[] calcColumnWidthsImpl(ibex4.renderer.RenderingContext rc, FOTable table, int availableWidthLessIindents, int colCount)
        {
            var anyFirstRow = table.getFirstRowInFirstBody();

            if (anyFirstRow == null)
            {
                var andc = new ColumnWidthCalculatorAuto();
                return andc.calcColumnWidthsImpl(rc, table, availableWidthLessIindents, colCount);
            }

            var firstRowColspans = 0;

            foreach (FOTableCell foTableCell in anyFirstRow)
            {
                firstRowColspans += foTableCell.getColspan();
            }

            // The first row can span more columns than the caller counted; for example, spans of 2
            // and 2 against a colCount of 3 widen it to 4.
            colCount = Math.Max(firstRowColspans, colCount);

            // For each column, the number of further rows still covered by a rowspan cell from
            // above.
            var spanningRowFragmentCounter = new int[colCount];
            // A width of -1 means unknown. A fragment of -1 means nothing found, 1 means an exact
            // single-column width, and n above 1 means a width taken from a cell spanning n
            // columns, which is divided later.
            var knownWidths = new KnownWidth[colCount];

            for (var j = 0; j < colCount; j++)
            {
                knownWidths[j] = new KnownWidth();
                spanningRowFragmentCounter[j] = 0;
                knownWidths[j].width = -1;
                knownWidths[j].fragment = -1;
            }

            var r = 0;


            foreach (FOTableBody ttb in table)
            {
                foreach (FOTableRow ttbR in ttb)
                {
                    var cellsInRow = new FOTableCell[colCount];
                    var c = 0;

                    foreach (FOTableCell ttbRC in ttbR)
                    {
                        if (r == 0)
                        {
                            for (var colspan = 0; colspan < ttbRC.getColspan(); colspan++)
                            {
                                cellsInRow[c] = ttbRC;
                                c++;
                            }
                        }
                        else
                        {
                            // Covered columns are skipped before each cell is placed, so a covered
                            // column between two cells is also passed over.
                            while (c < colCount && spanningRowFragmentCounter[c] > 0)
                            {
                                c++;
                            }

                            for (var colspan = 0; colspan < ttbRC.getColspan(); colspan++)
                            {
                                cellsInRow[c] = ttbRC;
                                c++;
                            }
                        }
                    }


                    for (var cellIndex = 0; cellIndex < colCount; cellIndex++)
                    {
                        var cacheFragment = knownWidths[cellIndex].fragment;
                        // A column with an exact width is settled and later rows never replace it.
                        // A width taken from a spanning cell can still be replaced.
                        var isAlreadyFound = (cacheFragment == 1);

                        if (!(isAlreadyFound))
                        {
                            var foTableCell = cellsInRow[cellIndex];

                            if (foTableCell != null && foTableCell.GetHasProperty(ids.Inline_Progression_Dimension))
                            {

                                var widthProperty = foTableCell.get(ids.Inline_Progression_Dimension);

                                if (!widthProperty.getIsAuto(foTableCell))
                                {
                                    var widthPropertyGenerated = (InlineProgressionDimensionProperty) widthProperty;

                                    var space = widthPropertyGenerated.get(Ids.OPTIMUM).getMps(foTableCell);

                                    var span = foTableCell.getColspan();

                                    if (span != 1 & !isAlreadyFound)
                                    {
                                        // Each column the spanning cell covers gets the cell's
                                        // whole width and span, for example 9000 with a fragment
                                        // of 3.
                                        knownWidths[cellIndex].width = space;
                                        knownWidths[cellIndex].fragment = span; //hehe - not quite right when used with tall rowspanning-cells
                                    }

                                    if (span == 1)
                                    {
                                        knownWidths[cellIndex].width = space;
                                        knownWidths[cellIndex].fragment = 1;
                                    }
                                }
                            }
                        }
                    }

                    for (var d = 0; d < colCount; d++)
                    {
                        spanningRowFragmentCounter[d]--;
                    }

                    // Counters drop by one for all columns, then reset to rowspan minus 1 for
                    // columns filled in this row. A rowspan-3 cell sets 2, so the next two rows
                    // skip that column.
                    for (var d = 0; d < colCount; d++)
                    {
                        if (cellsInRow[d] != null)
                        {
                            spanningRowFragmentCounter[d] = cellsInRow[d].getRowspan() - 1;
                        }
                    }

                    var breakOut = true;


                    // Scanning stops once every column has an exact width.
                    for (var d = 0; d < colCount; d++)
                    {
                        if (knownWidths[d].fragment != 1 || knownWidths[d].width == -1)
                        {
                            breakOut = false;
                            break;
                        }
                    }


                    r = r + 1;

                    if (breakOut)
                    {
                        break;
                    }
                }

                // This break limits the scan to the first body.
                break;
            }

            var available = table.allocation_ipd;

            for (var cellIndex = 0; cellIndex < colCount; cellIndex++)
            {
                if (knownWidths[cellIndex].fragment > 1)
                {
                    // For example, 9000 over a fragment of 3 gives 3000 per column.
                    knownWidths[cellIndex].width = knownWidths[cellIndex].width / knownWidths[cellIndex].fragment;
                    knownWidths[cellIndex].fragment = 1;
                }
            }


            var fixedWidths = new int[colCount];

            for (var q = 0; q < colCount; q++)
            {
                fixedWidths[q] = knownWidths[q].width;
            }

            for (var q = 0; q < colCount; q++)
            {
                var col = new FOTableColumn(rc);
                col.setProperty(Ids.COLUMN_COUNT, "1");
                // Scales the value by 0.001 and adds pt, so 12000 becomes 12pt. A -1 entry becomes
                // proportional-column-width(1) instead.
                var width = Convert.ToString(fixedWidths[q] * 0.001F, ByteHelper.NZFormat);
                col.setProperty(ids.column_width, fixedWidths[q] < 0 ? "proportional-column-width(1)" : width + "pt");
                table.addColumn(col);
            }

            var calc = new ColumnWidthCalculatorUsingTableColumns();
            var dd = calc.calcColumnWidthsImpl(rc, table, availableWidthLessIindents, colCount);
            return dd;
        }
    }

    /// <summary>
    /// Scan result for one column, following the width and fragment conventions set when the array
    /// is filled.
    /// </summary>
    internal class KnownWidth
    {
        public int fragment;
        public int width;
    }
}
