/*
 * Handles page-sequence headers. assignHeaderType copies flow-map-reference and
 * initial-page-number from the attributes. updateHeaderStack decides where the header is stored:
 * in the top-level headers list when the open parent is root or at most one header is open, or
 * among the subheaders of an enclosing page-sequence-wrapper.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_PageSequence : SimpleHeaderProcessor
    {
        public HeaderProcessor_PageSequence() : base("page-sequence",header_type.page_sequence)
        { }

        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers)
        {
            // Uses a literal 1 rather than STACKSIZEWITHROOT. With zero or one header open, the
            // header goes into the top-level list without the stack being inspected; for example,
            // the stack [root] puts it straight into headers.
            if (headerStack.Count > 1)
            {
                IntermediateFormatHeader parentHeader = (IntermediateFormatHeader)headerStack.Peek();
                // Example: the stack [root, page-sequence-wrapper] appends the header to the
                // wrapper's _subheaders. The stack [root, layout-master-set] throws.
                if (parentHeader.type == header_type.page_sequence_wrapper)
                {
                    parentHeader._subheaders.push_back(header);
                }
                else if (parentHeader.type == header_type.root)
                {
                    headers.push_back(header);
                }
                else
                {
                    throw new exceptions.IbexException("Cannot have a page-sequence contained in a " + parentHeader.type);
                }
            }
            else
            {
                headers.push_back(header);
            }
        }

        public override bool assignHeaderType(IntermediateFormatHeader header, String name, ExtendedMap<string,string> attributes)
        {
            // Any other name returns false and leaves the header untouched.
            if (_name.Equals(name))
            {
                header.type = header_type.page_sequence;
                if (attributes != null)
                {
                    header.flowMapReference = attributes.get("flow-map-reference");
                    // initial-page-number is copied only when its key is present, so a missing
                    // attribute leaves initialPageNumber null.
                    if (attributes.ContainsKey("initial-page-number"))
                    {
                        header.initialPageNumber = attributes.get("initial-page-number");
                    }
                }
                // if the flow-map-reference was omitted, it defaults to "implied"
                if (header.flowMapReference == null)
                {
                    header.flowMapReference = "implied";
                }
                return true;
            }            
            else
            {
                return false;
            }
        }
    }
}
