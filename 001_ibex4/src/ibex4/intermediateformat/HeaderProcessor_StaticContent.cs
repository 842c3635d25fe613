/*
 * Handles static-content headers. assignHeaderType claims elements whose name equals the base
 * name, marks them static_content and requires a non-empty flow-name. updateHeaderStack attaches
 * the header to the page-sequence on top of the stack rather than to the top-level list. Neither
 * override calls the base implementation.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.utils.helpers;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_StaticContent : SimpleHeaderProcessor
    {
        public HeaderProcessor_StaticContent() : base("static-content",header_type.static_content)
        { }

        public override bool assignHeaderType(IntermediateFormatHeader header, String name, ExtendedMap<string,string> attributes)
        {
            // Any other name returns false without changing the header.
            if (_name.Equals(name))
            {
                header.type = header_type.static_content;
                // With null attributes, flowName stays as it was, null for a new header, and the
                // check below throws.
                if (attributes != null)
                {
                    header.flowName = attributes.get("flow-name");
                }

                // A missing flow-name and an empty one are rejected alike.
                if (StringHelper.empty(header.flowName))
                {
                    throw new exceptions.IbexException("found a static-content with missing or empty flow-name attribute");
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /**
         * <p>The header is added as a subheader of the page-sequence that contains it.
         */
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers)
        {
            // With nothing open there is no page-sequence to attach to, so this throws.
            if (headerStack.Count == 0)
            {
                throw new exceptions.IbexException("found static-content not inside page-sequence");
            }
            else
            {
                // Only the top entry matters. A page-sequence parent receives the header in its
                // _subheaders, and the stack is not pushed or popped here.
                IntermediateFormatHeader parentHeader = (IntermediateFormatHeader)headerStack.Peek();
                if (parentHeader.type == header_type.page_sequence)
                {
                    parentHeader._subheaders.push_back(header);
                }
                else
                {
                    throw new exceptions.IbexException("Cannot have a static-content contained in a " + parentHeader.type);
                }
            }
        }
    }
}
