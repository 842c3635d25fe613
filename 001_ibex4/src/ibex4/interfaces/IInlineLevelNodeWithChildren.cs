/*
 * Lets an implementer hand out its children as an extended list of block-or-inline-level nodes.
 */
using ibex4.formattingobjects;


namespace ibex4.interfaces
{
    internal interface IInlineLevelNodeWithChildren
    {
        ExtendedList<BlockOrInlineLevelNode> getChildren();
    }
}
