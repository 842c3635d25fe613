using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects.tableandcaption;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.reading;
using ibex4.reading.ps;
using ibex4.renderer;
using ibex4.utils;
using System;
using ibex4.exceptions;


namespace ibex4.xml.tags
{
    /// <summary>
    /// Makes the table block, hangs it under a table-and-caption when that is its parent, and at
    /// its end moves the header and footer into the body when the table has no body rows.
    /// </summary>
    class TableTag : AbstractBlockTag
    {
        protected override BlockLevelNode makeBlock(RenderingContext rc, XMLContext context, ExtendedMap<String, String> attrs)
        {
            /*
             * Note: we do not know how many header/footers there are when we create the table,
             * so in order to support retrieve-table-marker, and because we cannot go back to choose
             * another table we already created, we have to make the choice to use the variable version
             * of the table here. Since it's possible a backup would use up a LOT of memory, we do a
             * scan ahead to see if there IS a retrieve-table-marker. We do this via the ScanaheadReader.
             * 
             */

            bool need_variable_version = false;
            /*
             * We can't scan ahead if we are reading the static content right now, the static content
             * re-uses the same structures, so the results might/will be wrong.
             */
            if (context.current_itr != null && context.current_itr is FlowIterator)
            {
                // The reader starts at the current flow position. Only a flow is scanned, since
                // static content is read again into the same structures.
                ScanaheadReader sahr = new ScanaheadReader(rc, context.current_itr);
                // Reads to the end of the input (Int32.MaxValue), because a retrieve-table-marker
                // can sit anywhere after the table start, including in a footer that comes later.
                sahr.advance(rc, Int32.MaxValue);
                need_variable_version = sahr.getFoundARetrieveTableMarker();
                // The reader is closed once its one result has been read.
                sahr.close();
            }


            // By default, borders are collapsed
            bool collapsed = true;

            if (context != null)       // Can't look for attributes if not present
            {
                if (attrs != null)
                {
                    String bc = attrs.get("border-collapse");

                    // Only the exact value "separate" gives separate borders. A missing attribute
                    // (null) or any other value keeps them collapsed.
                    if ("separate".Equals(bc))
                    {
                        collapsed = false;
                    }
                }
            }

            // Four classes: variable or fixed headers, crossed with collapsed or separate borders.
            // The scan result picks the header kind, and the attribute picks the border kind.
            if (need_variable_version)
            {
                if (collapsed)
                {
                    return new FOTableWithVariableHeaders_Collapsed_Borders(rc);
                }
                else
                {
                    return new FOTableWithVariableHeaders_Separate_Borders(rc);
                }
            }
            else
            {
                if (collapsed)
                {
                    return new FOTableWithFixedHeaders_Collapsed_Borders(rc);
                }
                else
                {
                    return new FOTableWithFixedHeaders_Separate_Borders(rc);
                }
            }
        }


        public override void attachChildObjectToParent(XMLContext context, BlockLevelNode block)
        {

            // Figure out where I need to attach this table
            ObjectWithAttributes parent = block.getParent();

            if (parent != null)
            {
                if (parent is FOTableAndCaption)
                {
                    FOTableAndCaption foTableAndCaption = (FOTableAndCaption)parent;
                    // The cast assumes every block this tag makes is an FOTable, which holds for
                    // all four classes made above.
                    foTableAndCaption.setTable((FOTable)block);

                    // Note: we do *not* call attach with this block, because this is a special case
                    // Table is not added to any iterators, doesn't go up to container, etc.

                    return;
                }
            }

            // Any parent other than a table-and-caption takes the usual attach path.
            base.attachChildObjectToParent(context, block);
        }



        public override void end(RenderingContext rc, XMLContext context)
        {
            Object top = context.peek();

            if (top is FOTable)
            {
                /*
                 * Do fixup for tables
                 */
                FOTable theTable = (FOTable)top;
                // Rowspans still open at the end of the table are reset before the body rows are
                // counted.
                theTable.resetRowspansAtEndOfTable();

                // With no body rows, the header is added to the body first and the footer second,
                // so they keep their document order.
                if (theTable.getRowCountInAllBodies() == 0)
                {
                    // Maybe the table has header/footers and no table body.  Spec says to move
                    // the headers/footers into the body
                    FOTableHeader header = theTable.getHeader();
                    FOTableFooter footer = theTable.getFooter();
                    if ((header != null) || (footer != null))
                    {
                        if (header != null)
                        {
                            theTable.addBody(header);

                            // Only a fixed-header table has its header slot emptied after the
                            // move. Other table classes keep it as it was.
                            if (theTable is FOTableWithFixedHeaders)
                            {
                                FOTableWithFixedHeaders fotblwfh = (FOTableWithFixedHeaders)theTable;
                                fotblwfh.setHeader(null);       // No problem to NULL out the header, since only one allowed
                            }
                            else
                                if (theTable is FOTableWithVariableHeaders)
                            {
                                FOTableWithVariableHeaders fotblwvh = (FOTableWithVariableHeaders)theTable;
                            }

                        }
                        if (footer != null)
                        {

                            theTable.addBody(footer);


                            if (theTable is FOTableWithFixedHeaders)
                            {
                                FOTableWithFixedHeaders fotblwfh = (FOTableWithFixedHeaders)theTable;
                                fotblwfh.setFooter(null);       // No problem to NULL out the footer, since only one allowed
                            }
                            else
                                if (theTable is FOTableWithVariableHeaders)
                            {
                                FOTableWithVariableHeaders fotblwvh = (FOTableWithVariableHeaders)theTable;
                            }

                        }



                    }


                }


            }

            /*
             * Always call the base
             */
            base.end(rc, context);
        }
    }
}
