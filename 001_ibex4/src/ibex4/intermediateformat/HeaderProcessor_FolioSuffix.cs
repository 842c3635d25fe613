/*
 * Handles folio-suffix headers. The base class gets the name and the type folio_suffix.
 * updateHeaderStack files the header as a subheader of the enclosing page-sequence instead of
 * deferring to the base class.
 */
using System.Collections;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_FolioSuffix : SimpleHeaderProcessor
    {
         public HeaderProcessor_FolioSuffix() 
             : base("folio-suffix",header_type.folio_suffix)
        {
        }


        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers)
        {
            // At least two headers must be open (STACKSIZEWITHROOT + 1), for example root and
            // page-sequence. A stack of one or zero throws before the top is examined.
            if (headerStack.Count < STACKSIZEWITHROOT + 1)
            {
                throw new exceptions.IbexException("found a folio-suffix element not directly inside the a page-sequence element");
            }
            IntermediateFormatHeader parentHeader = (IntermediateFormatHeader)headerStack.Peek();
            // Any other parent type throws. On success the header is appended to the
            // page-sequence's _subheaders, and headerStack is not modified.
            if (parentHeader.type == header_type.page_sequence)
            {
                parentHeader._subheaders.push_back(header);
            }
            else
            {
                throw new exceptions.IbexException("Cannot have a folio-suffix contained in a " + parentHeader.type);
            }
        }

    }
}
