/*
 * Gives three states: before an operand, after an operand, or an error.
 */
namespace ibex4.parser2
{
    internal enum eStates
    {
        pre_operand,
        post_operand,
        error
    }
}
