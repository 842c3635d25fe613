/*
 * Lets a parent take a block-level child node through push_back.
 */
using ibex4.formattingobjects;

namespace ibex4.interfaces
{
    internal interface IPushbackBlockChild
    {
        void push_back(BlockLevelNode node);
    }
}
