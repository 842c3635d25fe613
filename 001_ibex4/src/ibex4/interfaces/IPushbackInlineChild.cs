/*
 * Lets a parent take an inline-level child node through push_back.
 */
using ibex4.formattingobjects.inline;

namespace ibex4.interfaces
{
	internal interface IPushbackInlineChild
    {
        void push_back(InlineLevelNode node);
    }
}
