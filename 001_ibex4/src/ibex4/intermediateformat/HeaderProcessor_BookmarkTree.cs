/*
 * Handles the bookmark-tree header. The base class gets the name and the type bookmark_tree.
 * updateHeaderStack adds a placement check before deferring to SimpleHeaderProcessor.
 */
using System.Collections;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class HeaderProcessor_BookmarkTree : SimpleHeaderProcessor
    {
         public HeaderProcessor_BookmarkTree():
            base("bookmark-tree",header_type.bookmark_tree)
        {
        }

        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers)
        {
            // Exactly STACKSIZEWITHROOT (one) header may be open: a one-entry stack passes, while
            // two entries such as root and page-sequence, or none, throw IbexException.
            if (!(headerStack.Count == STACKSIZEWITHROOT))
            {
                throw new exceptions.IbexException("found a bookmark-tree element not directly inside the root element");
            }
            base.updateHeaderStack(header, headerStack, headers);
        }

    }
}
