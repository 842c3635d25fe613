/*
 * Handles the declarations header. The base class gets the name and the type declarations.
 * updateHeaderStack first checks placement, then defers to SimpleHeaderProcessor.
 */
using System.Collections;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_Declarations : SimpleHeaderProcessor
    {
        public HeaderProcessor_Declarations()
            : base("declarations", header_type.declarations)
        {
        }

        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers)
        {
            // Passes only when exactly one header is open, as when only root is open. Zero
            // entries, or a deeper stack, throw before the base method runs.
            if (!(headerStack.Count == STACKSIZEWITHROOT))
            {
                throw new exceptions.IbexException("found declarations element not directly inside the root element");
            }
            base.updateHeaderStack(header, headerStack, headers);
        }
    }
}
