using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties.generated;
using System;

namespace ibex4.xml.tags
{
    /// <summary>
    /// Places each table-cell in a row. A row is created when cells sit directly under a body,
    /// header or footer. In end(), the row is popped when the cell ended it.
    /// </summary>
    class TableCellTag : Tag
    {
        static Type[] validParents = { typeof(FOTableBody), typeof(FOTableHeader), typeof(FOTableFooter) };
        static Type[] rowTypes = { typeof(FOTableRow) };
        static Type[] tableTypes = {

            typeof(FOTableWithFixedHeaders_Collapsed_Borders),
            typeof(FOTableWithFixedHeaders_Separate_Borders),
            typeof(FOTableWithVariableHeaders_Collapsed_Borders),
            typeof(FOTableWithVariableHeaders_Separate_Borders),
            typeof(FOTableBody),
            typeof(FOTableHeader),
            typeof(FOTableFooter)
        };

        /// <summary>
        /// The new row has no attributes, is parented to whatever is on top of the stack and is
        /// added to the body. The caller pushes it.
        /// </summary>
        private FOTableRow startNewRow(renderer.RenderingContext rc, XMLContext context, FOTableBody body)
        {
            /*
             * New row, create a new row and new cell
             */
            FOTableRow row = new FOTableRow(rc);
            row.setProperties_ZOrder_Parent(null, context, true);
            row.setParent(context.peek());

            body.addRow(row);

            return row;

        }


        // These used the start() [rather than the end()]  method so that the context entry 
        // can be fixed up if we are at a skip basically.

        public override void start(renderer.RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
        {

            /*
             * Part 1, find the body.  We need a body.  If a body doesn't exist, make one.
             * Part 2, start a new row...  find a row.  We need a row.   If a row
             * doesn't exist, make one.   Lastly, start a cell after we make sure that
             * the row exists.
             */
            bool newlyCreatedRow = false;

            // Header and footer are accepted here and then cast to FOTableBody, so they have to be
            // FOTableBody types or the cast throws.
            FOTableBody body = (FOTableBody)context
                            .getGoingBackUpStack(validParents);
            if (body == null)
            {
                throw new ibex4.exceptions.IbexException(context.getXMLLocation() + " Found a table-cell not contained in a table-body or table-header or table-footer");
            }


            /*
             * Look for the row, and if we don't find one, start a new row
             */

            /*
             * Table rows should exist, and spec says that if they dont, treat as if they do
             * I.E. rows not required to use table rows, and tables can also just have
             * cells with rows.  Check this by letting the checker check [*and fix*] the UML
             * tree.
             */
            FOTableRow row = (FOTableRow)context.getGoingBackUpStack(rowTypes, tableTypes);

            // A row made here is pushed, so the stack ends up row then cell. newlyCreatedRow stops
            // starts-row below from opening a second, empty row.
            if (row == null)
            {
                newlyCreatedRow = true;
                row = startNewRow(rc, context, body);
                context.push(row);


            }

            FOTableCell cell = new FOTableCell(rc);
            cell.setProperties_ZOrder_Parent(attrs, context, true);

            /*
             * Now, look at the cell and the row properties to find out if
             * we need to keep the rows together.   See Sec 7.26.9 p. 129
             * keep-with-next and keep-together shall have row implied
             * equivalents.   Row implied equivalent is if the cell is spanned,
             * and no cell level one is given, use the row level one.
             */
            if (rc.Settings.RowKeepImpliesCellKeep)
            {
                // Applies only when the setting is on and the cell spans more than one row. A
                // keep-together on the row but not on the cell is copied to the cell.
                if (cell.getRowspan() > 1)
                {
                    if ((row != null) && row.GetHasProperty(Ids.Ids_keep_together) &&
                        (!cell.GetHasProperty(Ids.Ids_keep_together)))
                    {
                        cell.setProperty(Ids.Ids_keep_together, row.@get(Ids.Ids_keep_together));
                    }
                }
            }

            // starts-row pops the current row and opens a fresh one. ends-row is only checked when
            // starts-row did not act. So a cell with both set on an existing row does not end its
            // new row.
            if (cell.@get(Ids.Ids_starts_row).getSpecifiedEquals("true") && (!newlyCreatedRow))
            {
                context.pop();
                row = startNewRow(rc, context, body);
                context.push(row);

            }
            else if (cell.@get(Ids.Ids_ends_row).getSpecifiedEquals("true"))
            {
                cell.setCellEndedRow(true);
            }
            // In all cases, set the cells parent to be the row on the top of the stack
            cell.setParent(context.peek());

            row.addSettingColumnNumber(cell);
            FOTable containingTable = context.getContainingTable();
            if (containingTable != null)
            {
                // The table's column count grows to cover this cell. A highest zero-based column
                // of 4 needs 5 columns.
                int neededNumberOfColumns = cell.getColumnNumberHighestZeroBased() + 1;
                containingTable.updateHighestColumnNumberDiscovered(neededNumberOfColumns);
            }


            // Now fully ready to start a new cell
            context.push(cell);




        }



        /// <summary>
        /// Pops the cell, assumed to be on top. If the cell ended its row, the entry beneath is
        /// popped too. Rowspans are updated only when that entry is a row whose parent is an
        /// FOTableBody.
        /// </summary>
        public override void end(ibex4.renderer.RenderingContext rc, XMLContext context)
        {

            FOTableCell cell = (FOTableCell)context.peek();
            context.pop();

            if (cell.getEndedRow())
            {
                Object o = context.peek();
                context.pop();

                if (o is FOTableRow)
                {
                    FOTableRow row = (FOTableRow)o;
                    Object parent = row.getParent();
                    if (parent is FOTableBody)
                    {
                        FOTableBody body = (FOTableBody)parent;
                        body.updateRowspansAfterReadingAllCellsInRow(row);
                    }

                }


            }

        }


    }
}
