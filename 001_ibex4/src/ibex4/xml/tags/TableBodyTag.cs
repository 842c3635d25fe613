using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.exceptions;
using ibex4.logical;


namespace ibex4.xml.tags
{
    class TableBodyTag : AbstractBlockTag
    {
        protected override BlockLevelNode makeBlock(renderer.RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
        {
            FOTableBody tbody = new FOTableBody(rc);
            return tbody;
        }


        public override void attachChildObjectToParent(XMLContext context, BlockLevelNode block)
        {
            /*
             * We want to attach the body to the table itself, as soon as we see it.
             * This lets us figure out how many bodies there are before we hit a row.
             */
            FOTable table = context.getContainingTable();
            if (table == null)
            {
                /*
                 * Not sure what this means, but I cannot add this body to a table, so 
                 * some sort of resource problem.
                 */
                throw new IbexException(block.getXMLLocation() + " Found a table-body not contained in a table");
            }
            // The cast holds because makeBlock here always returns an FOTableBody.
            table.addBody((FOTableBody)block);
        }



        /// <summary>
        /// A row still open when the body ends is popped first, so the body's own end handling
        /// finds the body on top. At most one row is removed.
        /// </summary>
        protected override void preEnd(renderer.RenderingContext rc, XMLContext context, BlockLevelNode block)
        {
            ObjectWithAttributes o = context.peek();
            if (o is FOTableRow)
            {
                context.pop();
            }
        }

    }
}
