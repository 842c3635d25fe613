/*
 * Token for "(", an opening confix bracket at precedence 1, the same precedence as ")".
 */
using constants=ibex4.constants;

namespace ibex4.parser2
{
	class OpenBracketToken: Operator
	{
		public OpenBracketToken() : base(eTokenType.OPEN_BRACKET, eOperatorClassification.confix_open, 1, "(")
		{
		}
	}
}
