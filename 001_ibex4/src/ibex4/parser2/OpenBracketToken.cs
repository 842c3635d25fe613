using constants=ibex4.constants;

namespace ibex4.parser2
{
	class OpenBracketToken: Operator
	{
		public OpenBracketToken() : base(eTokenType.OPEN_BRACKET, eOperatrClassifictn.confix_open, 1, "(")
		{
		}
	}
}
