using constants=ibex4.constants;

namespace ibex4.parser2
{
	class EofToken: Operator
	{
		public EofToken(): base(eTokenType.EOF, eOperatrClassifictn.end_of_input, 1, "eof")
		{
		}
	}
}
