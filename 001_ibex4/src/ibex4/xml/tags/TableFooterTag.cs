/*
 * Handles a table-footer element in one of two ways, depending on the type of the containing
 * table. For a variable-headers table, the table stores the element's byte offset and attributes,
 * and the rest of the element is skipped, so nothing is pushed. For a fixed-headers table, a
 * footer node is built, pushed on the context stack and set on the table. end() then pops any row
 * still open above the footer, and after that the footer itself.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.exceptions;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.xml;


namespace ibex4.xml.tags
{
    class TableFooterTag : Tag
    {
        public override void start(renderer.RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
        {

            FOTable table = context.getContainingTable();
            if (table == null)
            {
                /*
                 * Not sure what this means, but I cannot add this footer to a table, so 
                 * some sort of resource problem.
                 */
                throw new IbexException(
                    "line " + context.current_itr.getLineNumber() +
                    " Found a table-footer not contained in a table");
            }

            // TableTag creates a variable-headers table only when its scan ahead finds a
            // retrieve-table-marker.
            if (table is FOTableWithVariableHeaders)
            {
                FOTableWithVariableHeaders t = (FOTableWithVariableHeaders)table;

                t.setFooterByteOffset(context.current_itr.getOffsetOfCurrentElement())
                .setFooterAttributes(new ExtendedMap<string, string>(attrs));

                // The footer's children are not read here, so for this case end() pops nothing
                // unless a row or footer is already on top.
                context.current_itr.skipRestOfCurrentElement();
            }
            else if (table is FOTableWithFixedHeaders)
            {
                FOTableWithFixedHeaders t = (FOTableWithFixedHeaders)table;

                string localeName = context.getLocalName();

                FOTableFooter footer = new FOTableFooter(rc);
                footer.setProperties_ZOrder_Parent(attrs, context, true);
                footer.updateAfterAttributesSet();

                context.push(footer);
                footer.setParent(table);

                t.setFooter(footer);
            }
        }

        public override void end(renderer.RenderingContext rc, XMLContext context)
        {

            // No normal table, there should be a row on top of a header/footer
            ObjectWithAttributes o = context.peek();
            // A row pushed implicitly by TableCellTag can sit above the footer and must be popped
            // first, or the footer test below would not match.
            if (o is FOTableRow)
            {
                context.pop();
            }

            // Now get rid of the header/footer itself.
            if (context.peek() is FOTableFooter)
            {
                context.pop();
            }
        }
    }
}
