/*
 * Handles a table-header element the same way TableFooterTag handles a footer. Variable-headers
 * tables record the element's offset and attributes and skip its content. Fixed-headers tables get
 * a header node that is pushed on the context stack and set on the table. In end(), any row left
 * above the header is popped before the header.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.exceptions;
using ibex4.formattingobjects.tables;
using ibex4.logical;


namespace ibex4.xml.tags
{
    class TableHeaderTag : Tag
    {
        public override void start(renderer.RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
        {

            FOTable table = context.getContainingTable();
            if (table == null)
            {
                /*
                 * Not sure what this means, but I cannot add this header to a table, so 
                 * some sort of resource problem.
                 */
                throw new IbexException(
                    "line " + context.current_itr.getLineNumber() +
                    " Found a table-header not contained in a table");
            }

            // Headers are stored by offset because a table with retrieve-table-marker content
            // needs variable headers.
            if (table is FOTableWithVariableHeaders)
            {
                FOTableWithVariableHeaders t = (FOTableWithVariableHeaders)table;

                t.setHeaderByteOffset(context.current_itr.getOffsetOfCurrentElement())
                .setHeaderAttributes(new ExtendedMap<string, string>(attrs));

                // After this skip no child tags of the header are seen, and no header is on the
                // stack for end() to pop.
                context.current_itr.skipRestOfCurrentElement();
            }
            else if (table is FOTableWithFixedHeaders)
            {
                FOTableWithFixedHeaders t = (FOTableWithFixedHeaders)table;

                string localeName = context.getLocalName();

                FOTableHeader header = new FOTableHeader(rc);
                header.setProperties_ZOrder_Parent(attrs, context, true);
                header.updateAfterAttributesSet();

                context.push(header);
                header.setParent(table);

                t.setHeader(header);
            }
        }


        public override void end(renderer.RenderingContext rc, XMLContext context)
        {

            // No normal table, there should be a row on top of a header/footer
            ObjectWithAttributes o = context.peek();
            // Cells written without a table-row leave an implied row on top, which has to go
            // before the header.
            if (o is FOTableRow)
            {
                context.pop();
            }

            // Now get rid of the header/footer itself.
            if (context.peek() is FOTableHeader)
            {
                context.pop();
            }
        }
    }
}
