/*
 * Infix "*" at precedence 11, which is above plus and minus at 4. It multiplies the two top
 * operands after aligning units.
 */
using constants=ibex4.constants;
namespace ibex4.parser2
{
	class Operator_Times: Operator
	{
		public Operator_Times() : base(eTokenType.TIMES, eOperatorClassification.infix, 11, "*")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			if (operands.size() < 2)
			{
				throw new System.Exception("not enough operands for multiplcation");
			}
			Token left = operands.pop();
			Token right = operands.pop();
			ParserHelper.makeUnitsSame(left, right);
			// For 2 * 10pt, the unitless 2 adopts PT, which gives 20 in PT.
			Token result = new Token(eTokenType.NUMBER, left.units, right.chars + "*" + left.chars,
				left.value * right.value
				);
			operands.push(result);
		}
	}
}
