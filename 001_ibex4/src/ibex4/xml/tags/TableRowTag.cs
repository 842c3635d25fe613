/*
 * Builds a row node for each table-row element. The row is added to the nearest enclosing body,
 * header or footer and stays on the context stack until end(). Padding attributes are removed
 * before properties are set, with one warning for each. In end(), the enclosing body's rowspan
 * data is updated for the finished row, and then the row is popped.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.constants;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.logging;
using System;


namespace ibex4.xml.tags
{
    class TableRowTag : Tag
    {
        /// <summary>
        /// Headers and footers are accepted and cast to FOTableBody, so a row inside either is
        /// added the same way.
        /// </summary>
        static Type[] validParents = { typeof(FOTableBody), typeof(FOTableHeader), typeof(FOTableFooter) };

        static Type[] tableParent = { typeof(FOTableWithFixedHeaders_Collapsed_Borders),
                                        typeof(FOTableWithFixedHeaders_Separate_Borders),
                                        typeof(FOTableWithVariableHeaders_Collapsed_Borders),
                                        typeof(FOTableWithVariableHeaders_Separate_Borders)
                                      };

        /*
         * These properties are not allowed on a row.  They are used to warn the user
         */
        static String[] badAttributes = { "padding", "padding-after", "padding-before", "padding-bottom",
               "padding-end", "padding-left", "padding-right", "padding-start", "padding-top"
        };

        public override void start(ibex4.renderer.RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
        {
            FOTableBody body = (FOTableBody)context.getGoingBackUpStack(validParents);
            if (body == null)
            {
                throw new ibex4.exceptions.IbexException(context.getXMLLocation() + " Found a table-row not contained in a table-body");
            }


            /*
             * OK, find out if this has the evil attributes like padding etc.
             */
            if (attrs != null)
            {
                // Removal changes the caller's attrs map itself and happens before
                // setProperties_ZOrder_Parent reads it, so the row never receives padding.
                for (int i = 0; i < badAttributes.Length; i++)
                {
                    if (attrs.ContainsKey(badAttributes[i]))
                    {
                        attrs.Remove(badAttributes[i]); // contract says remove it
                        Logger.getLogger().warning(context.getXMLLocation() + " row should not have attribute '" + badAttributes[i] + "', see spec page 134");
                    }
                }
            }

            FOTableRow row = new FOTableRow(rc);
            row.setProperties_ZOrder_Parent(attrs, context, true);
            body.addRow(row);

            context.push(row);

        }




        public override void end(ibex4.renderer.RenderingContext rc, XMLContext context)
        {
            /*
            * Now pop off the row
            */
            Object o = context.peek();
            // If anything other than a row is on top, end() leaves the stack untouched.
            if (o is FOTableRow)
            {
                FOTableRow rowNode = (FOTableRow)o;

                FOTableBody tableBody = context.getContainingTableBody();
                FOTable theTable = context.getContainingTable();
                if (tableBody != null)
                {
                    // This runs only after all the row's cells have been read; TableCellTag does
                    // the same when a cell ends its row.
                    tableBody.updateRowspansAfterReadingAllCellsInRow(rowNode);
                }

                context.pop();
            }
        }

    }
}
