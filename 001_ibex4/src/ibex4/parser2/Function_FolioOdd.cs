/*
 * Prefix function "folio-odd", the mirror of folio-even. It pushes 1 for an odd logical page
 * number and 0 for an even one, as a SCALAR token with text such as "folio-odd(0)".
 */
using constants=ibex4.constants;
using Logger = ibex4.logging.Logger;
using logical=ibex4.logical;
using helpers=ibex4.utils.helpers;
using properties=ibex4.properties;

namespace ibex4.parser2
{
	class Function_FolioOdd : Operator
	{
		public Function_FolioOdd() : base(eTokenType.FN_FOLIO_ODD, eOperatorClassification.prefix, 21, "folio-odd")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			bool iseven = false;
			logical.ObjectWithAttributes container = parser.getContainer();
			if (container != null)
			{
				ibex4.renderer.RenderingContext rc = container.getRC();
				if (rc != null)
				{
					int my_result = rc.getPageNumberLogical();
					if (my_result % 2 == 0)
					{
						iseven = true;
					}
				}

			}
			// Starting at 1 means that a missing container or rendering context reports the page
			// as odd. Page 0 is even, so it gives 0.
			int result = 1;
			if (iseven)
			{
				result = 0;
			}
			Token t = new Token(eTokenType.NUMBER, constants.eUnits.SCALAR, "folio-odd" + "(" + result + ")", (float)result);
			operands.push(t);
		}
	}
}
