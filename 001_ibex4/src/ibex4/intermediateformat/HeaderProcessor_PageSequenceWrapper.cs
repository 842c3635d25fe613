/*
 * Handles page-sequence-wrapper headers, which may nest. updateHeaderStack stores the header in
 * the top-level list when root is the open parent or the stack is empty. It stores it in the
 * parent's _subheaders when the parent is another wrapper.
 */
using System.Collections;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_PageSequenceWrapper : SimpleHeaderProcessor
    {
        public HeaderProcessor_PageSequenceWrapper()
            : base("page-sequence-wrapper", header_type.page_sequence_wrapper)
        {
        }

        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers)
        {
            if (headerStack.Count > 0)
            {
                IntermediateFormatHeader parentHeader = (IntermediateFormatHeader)
                headerStack.Peek();
                // Example: the stack [root] sends it to headers, and [root, wrapper] nests it into
                // that wrapper. [root, page-sequence] throws.
                if (parentHeader.type == header_type.root)
                {
                    headers.push_back(header);
                }
                else if (parentHeader.type == header_type.page_sequence_wrapper)
                {
                    parentHeader._subheaders.push_back(header);
                }
                else
                {
                    throw new exceptions.IbexException("cannot have a page-sequence-wrapper contained in a " + parentHeader.type);
                }
            }
            else
            {
                // An empty stack also puts the header in the top-level list.
                headers.push_back(header);
            }
        }

    }
}
