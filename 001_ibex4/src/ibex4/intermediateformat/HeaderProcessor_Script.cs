/*
 * Handles the script header, giving the base class the type javascript. updateHeaderStack checks
 * placement before deferring to SimpleHeaderProcessor.
 */
using System.Collections;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_Script : SimpleHeaderProcessor
    {
         public HeaderProcessor_Script():
            base("script",header_type.javascript)
        {
        }

        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers)
        {
            // Only a stack with exactly one open header, such as root alone, is accepted; any
            // other depth throws.
            if (!(headerStack.Count == STACKSIZEWITHROOT))
            {
                throw new exceptions.IbexException("found a script element not directly inside the root element");
            }
            base.updateHeaderStack(header, headerStack, headers);
        }
    }
}
