/*
 * Chooses how a table's column widths are calculated, and may change the table's columns on the
 * way. It first fills in a single unspecified column width from the space left over. It then uses
 * a fixed layout when table-layout is "fixed" or every column has a width, picking either the
 * column widths or a fixed calculation without columns. Otherwise, explicit widths on every cell
 * of the first row win when there is more than one row, and automatic calculation is the fallback.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logging;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils.helpers;
using System;

namespace ibex4.utils.columnwidthcalcs
{
	internal class ColumnWidthCalculatorFactory
	{
		public static IColumnWidthCalculator make(RenderingContext rc, FOTable table)
		{
			ExtendedList<Object> fotablecolumns1 = table.getColumns();
			if (!ExtendedList<Object>.empty(fotablecolumns1))
			{
				int v = 0;
				FOTableColumn last_nonspecified = null;
				int mps = 0;
				// v counts columns with no column-width and mps sums the widths that are given. A
				// value starting with "proportional" sets v to 2 and stops the scan, so no width
				// is filled in.
				foreach (FOTableColumn nextcolumn in fotablecolumns1)
				{
					if (!nextcolumn.GetHasProperty(Property._column_width))
					{
						v = v + 1;
						last_nonspecified = nextcolumn;
					}
					else
					{
						string spec_with_units = nextcolumn.get(Property._column_width).getSpecifiedWithUnits();
						if (spec_with_units != null)
						{
							if (spec_with_units.StartsWith("proportional"))
							{
								//the width of a table column can be specified but it can't be proportional to the width of the containing block.
								v = 2;
								break;
							}

						}
						mps = mps + nextcolumn.get(Property._column_width).getMps(nextcolumn);
					}
				}
				if (v == 1)
				{//if exactly one column width is not specified then we can work out what the width should be!
					// Example: content_ipd 400500 and mps 300000 give diff 100500, which is scaled
					// by 0.001 to 100.5 and truncated to "100pt". No width is added when the given
					// widths already fill or exceed the table.
					int diff = table.content_ipd - mps;
					if (diff > 0)
					{
						Property p = rc.getFactory().makeNew(Property._column_width);
						p.setSpecified(rc, IntHelper.stringFromLong((int)((float)diff * 0.001f)) + "pt");
						last_nonspecified.addProperty(Property._column_width, p);
					}
				}
			}


			string table_layout = table.get(Property._table_layout).getString(table);

			bool @fixed = false;
			if ("fixed".Equals(table_layout))
			{
				@fixed = true;
			}
			else
			{
				if (fotablecolumns1 != null && fotablecolumns1.Count > 0)
				{
					// Also fixed when every column has a width, which includes a column just
					// filled in above.
					@fixed = true;
					foreach (FOTableColumn nextcolumn in fotablecolumns1)
					{
						if (!nextcolumn.GetHasProperty(Property._column_width))
						{
							@fixed = false;
							break;
						}
					}
				}
			}
			if (@fixed)
			{
				if (ExtendedList<Object>.empty(fotablecolumns1))
				{
					return new ColumnWidthCalculatorFixedNoTableColumns();
				}

				//case where they are all defined. Warn some are defined in the 
				//second case.
				bool all_specified = true;
				bool one_specified = false;
				foreach (FOTableColumn column in fotablecolumns1)
				{
					if (column.GetHasProperty(Property._column_width))
					{
						one_specified = true;
					}
					else
					{
						all_specified = false;
					}
				}
				if (all_specified)
				{
					return new ColumnWidthCalculatorUsingTableColumns();
				}
				else
				{
					if (one_specified && !all_specified)
					{
						Logger.getLogger().info("problem with table from " + table.getXMLLocation() + " some but not all table columns have a width, using automatic layout");
						// When some widths are given but not all, an info message is logged, the
						// column list is cleared, and the no-columns fixed calculator is used.
						fotablecolumns1.clear();
						return new ColumnWidthCalculatorFixedNoTableColumns();
					}
					else
					{
						return new ColumnWidthCalculatorFixedNoTableColumns();
					}
				}
			}
			else
			{
				if ((fotablecolumns1 != null) && fotablecolumns1.Count > 0)
				{
					foreach (FOTableColumn column in fotablecolumns1)
					{
						if (column.GetHasProperty(Property._column_width))
						{
							string spec_with_units = column.get(Property._column_width).getString(column);
							if (spec_with_units != null)
							{
								if (spec_with_units.StartsWith("proportional-column-width"))
								{
									Logger.getLogger().warning("error on fo:table-column from " + column.getXMLLocation() + " proportional-column-width can only be used if table-layout='fixed'");
									// The warning is only logged; the loop goes on and the choice
									// below is not affected.
									continue;
								}
							}


						}
					}
				}
			}
			// Cell widths are used only with more than one row across all bodies, and only if
			// every cell of the first row has a width; one cell without one falls back to
			// automatic.
			if (table.getRowCountInAllBodies() > 1)
			{
				FOTableRow first_row = table.getFirstRowInAnyBody();
				bool have_widths_on_cells = true;
				foreach (FOTableCell cell in first_row)
				{
					if (!cell.GetHasProperty(Property._width))
					{
						have_widths_on_cells = false;
						break;
					}
				}
				if (have_widths_on_cells)
				{
					return new ColumnWidthCalculatorWidths();
				}
			}
			return new ColumnWidthCalculatorAuto();
		}
	}
}
