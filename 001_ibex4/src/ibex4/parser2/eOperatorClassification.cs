/*
 * Classifies parser operators by where they sit relative to their operands.
 */
namespace ibex4.parser2
{
    internal enum eOperatorClassification
    {
        undefined = 0,
        prefix,
        postfix,
        infix,
        confix_open,
        confix_or_function_close,
        function_open,
        comma,
        end_of_input,

        /// <summary>
        /// Shares the value 8 with end_of_input, counting up from undefined.
        /// </summary>
        highest = 8
    }
}
