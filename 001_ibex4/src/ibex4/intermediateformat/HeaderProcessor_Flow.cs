/*
 * Handles flow headers. assignHeaderType claims elements whose name equals the base name, marks
 * them header_type.flow and requires a non-empty flow-name. updateHeaderStack attaches the header
 * to the page-sequence on top of the stack instead of to the top-level header list. Neither
 * override calls the base implementation.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.utils.helpers;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_Flow : SimpleHeaderProcessor
    {
         public HeaderProcessor_Flow():
            base("flow",header_type.flow)
        { }


         public override bool assignHeaderType(IntermediateFormatHeader header, String name, ExtendedMap<string,string> attributes)
         {
             // Any other name returns false and leaves the header untouched.
             if (_name.Equals(name))
             {
                 header.type = header_type.flow;
                 // With null attributes, flowName keeps its prior value, which is null for a new
                 // header, so the check below then throws.
                 if (attributes != null)
                 {
                     header.flowName = attributes.get("flow-name");
                 }

                 if (StringHelper.empty(header.flowName))
                 {
                     throw new exceptions.IbexException("found a flow with missing or empty flow-name attribute");
                 }

                 return true;
             }
             else
             {
                 return false;
             }
         }

        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers)
        {
            // An empty stack means no enclosing element is open. The message is worded to cover
            // static-content too.
            if (headerStack.Count == 0)
            {
                throw new exceptions.IbexException("found static-content or flow not inside page-sequence");
            }
            else
            {
                // Only the top entry is checked. A flow under a page-sequence is appended to that
                // page-sequence's _subheaders, and headerStack itself is not changed here.
                IntermediateFormatHeader parentHeader = (IntermediateFormatHeader)headerStack.Peek();
                if (parentHeader.type == header_type.page_sequence)
                {
                    parentHeader._subheaders.push_back(header);
                }
                else
                {
                    throw new exceptions.IbexException("Cannot have a static-content or flow contained in a " + parentHeader.type);
                }
            }
        }


    }
}
