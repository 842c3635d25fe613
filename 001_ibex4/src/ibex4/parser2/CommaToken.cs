/*
 * Parser token for ",", classified as a comma operator with precedence 17.
 */
using constants=ibex4.constants;

namespace ibex4.parser2
{
	class CommaToken: Operator
	{
		public CommaToken(): base(eTokenType.COMMA, eOperatorClassification.comma, 17, ",")
		{
		}
	}
}
