/*
 * Pairs the element name attachments with header type attach through SimpleHeaderProcessor,
 * overriding nothing.
 */
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_Attachments :
            SimpleHeaderProcessor
    {

        public HeaderProcessor_Attachments()
            : base("attachments", header_type.attach)
        {
        }

    }
}
