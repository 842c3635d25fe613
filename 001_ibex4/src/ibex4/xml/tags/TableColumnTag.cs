using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.logging;
using ibex4.xml;
using System;
using ibex4.properties.generated;


namespace ibex4.xml.tags
{
    class TableColumnTag : Tag
    {
        public override void start(renderer.RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
        {
            FOTable table = context.getContainingTable();
            if (table == null)
            {
                /*
                 * Not sure what this means, but I cannot add this column to a table, so 
                 * some sort of resource problem.
                 */
                throw new IbexException(context.getXMLLocation() + " Found a table-column not contained in a table");
            }

            /*
             * If someone puts the columns in the body, not the table, warn, but keep
             * going. Saxon handles this OK, although it does result in an empty extra
             * table-column at the top of the table showing up as a set of twin orphan nodes
             * in the area tree.
             */
            ObjectWithAttributes holder = context.peek();
            if ((holder != null) && (holder is FOTableBody))
            {
                Logger.getLogger().warning(context.getXMLLocation() + " fo:table-column elements should be under the fo:table not the fo:table-body");
            }
            
            /*
             * It's difficult to create the column right away, since not all attributes
             * are in yet.  However we still need the attributes, which are throw away
             * after the start() method.  To work around this, we evaluate the
             * two attributes used directly here on a temporary object.
             */
            
            ObjectWithAttributes temp = new ObjectWithAttributes(rc);
            temp.createProperties(context, attrs);
            
            // A value below 1, such as 0 or -2, is logged and treated as 1. So at least one column
            // is always added and column is never null when pushed.
            int number_columns_represented = temp.@get(Ids.Ids_number_columns_repeated).getInteger(temp);

            if (number_columns_represented < 1)
            {
                Logger.getLogger().warning("The attribute " + Ids.names[(int)Ids.Ids_number_columns_repeated] +
                        " cannot be less than 1, using 1");
                number_columns_represented = 1;
            }

            FOTableColumn column = null;

            Boolean do_set_column_number_property = false;
            int column_number = 0;

            // Now set a pre-determined column-number if we see an explicit column-number
            // property

            if (temp.GetHasProperty(Ids.Ids_column_number))
            {
                // An explicit column-number numbers the repeats consecutively. Column-number 3
                // repeated 4 times gives columns 3, 4, 5 and 6.
                do_set_column_number_property = true;
                column_number = temp.@get(Ids.Ids_column_number).getInteger(temp);

            }

            // Each repeat gets the full attribute set and is added to the table in order. Only the
            // last column created is pushed below.
            for (int n = 0; n < number_columns_represented; n++)
            {
                column = new FOTableColumn(rc);
                column.setProperties_ZOrder_Parent(attrs, context, true);

                if (do_set_column_number_property)
                {
                    ColumnNumberProperty cnp = (ColumnNumberProperty)column.@get(Ids.Ids_column_number);
                    cnp.setSpecified(rc,Convert.ToString(column_number));
                    column_number++;
                }
                table.addColumn(column);
            }

            // Yes we need this, attributes are parsed on any element, even if it is an empty element
            context.push(column);
        }
    }
}
