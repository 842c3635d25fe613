/*
 * Names the decision outcomes, with undefined at zero and the rest numbered in turn after it.
 */
namespace ibex4.parser2
{
    internal enum eDecision
    {
        undefined = 0,
        push,
        operate,
        oops,
        oops_associativity,
        discard
    }
}
