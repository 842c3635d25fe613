/*
 * Handles the layout-master-set header. The base class gets the name and the type
 * layout_master_set. updateHeaderStack enforces placement before deferring to
 * SimpleHeaderProcessor.
 */
using System.Collections;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_LayoutMasterSet : SimpleHeaderProcessor
    {
         public HeaderProcessor_LayoutMasterSet() 
             : base("layout-master-set",header_type.layout_master_set)
        {
        }


        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers)
        {
            // Exactly one open header is allowed: a stack holding just root passes, while an empty
            // or deeper stack throws IbexException.
            if (!(headerStack.Count == STACKSIZEWITHROOT))
            {
                throw new exceptions.IbexException("found layout-master-set element not directly inside the root element");
            }
            base.updateHeaderStack(header, headerStack, headers);
        }

    }
}
