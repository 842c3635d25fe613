/*
 * Handles folio-prefix headers. The base class gets the name and the type folio_prefix.
 * updateHeaderStack files the header as a subheader of the enclosing page-sequence instead of
 * deferring to the base class.
 */
using System.Collections;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_FolioPrefix : SimpleHeaderProcessor
    {
         public HeaderProcessor_FolioPrefix() 
             : base("folio-prefix",header_type.folio_prefix)
        {
        }

        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers)
        {
            // At least STACKSIZEWITHROOT + 1 = 2 headers must be open, for example root and
            // page-sequence. With one or zero it throws before the top is inspected.
            if (headerStack.Count < STACKSIZEWITHROOT + 1)
            {
                throw new exceptions.IbexException("found a folio-prefix element not directly inside the a page-sequence element");
            }
            IntermediateFormatHeader parentHeader = (IntermediateFormatHeader)headerStack.Peek();
            // A parent of any other type, such as page-sequence-wrapper, throws. On success the
            // header joins the parent's _subheaders and the stack is left unchanged.
            if (parentHeader.type == header_type.page_sequence)
            {
                parentHeader._subheaders.push_back(header);
            }
            else
            {
                throw new exceptions.IbexException("Cannot have a folio-prefix contained in a " + parentHeader.type);
            }
        }

    }
}
