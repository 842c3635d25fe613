/*
 * A trie node that steps to a child by character, checks whether that child exists, and can hold
 * an optional string value.
 */
namespace ibex4.svg.css
{
    internal interface ITrieNode
    {
        ITrieNode get(char key);
        string getValue();
        bool getHasValue();
        bool Contains(char key);
    }
}
