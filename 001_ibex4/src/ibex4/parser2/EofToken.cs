/*
 * Token that marks the end of the expression input, shown as "eof", at precedence 1.
 */
using constants=ibex4.constants;

namespace ibex4.parser2
{
	class EofToken: Operator
	{
		public EofToken(): base(eTokenType.EOF, eOperatorClassification.end_of_input, 1, "eof")
		{
		}
	}
}
