/*
 * Parser token for ")", which closes a bracket or a function's argument list, at precedence 1.
 */
using constants=ibex4.constants;

namespace ibex4.parser2
{
	class CloseBracketToken: Operator
	{
		public CloseBracketToken(): base(eTokenType.CLOSE_BRACKET, eOperatorClassification.confix_or_function_close, 1, ")")
		{
		}
	}
}
