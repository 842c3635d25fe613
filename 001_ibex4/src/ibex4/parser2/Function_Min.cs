/*
 * Function "min" with token type FN_MIN, classified as infix at precedence 17. It pops two
 * numbers, aligns their units and pushes the smaller one.
 */
using constants=ibex4.constants;

namespace ibex4.parser2
{
	class Function_Min: Operator
	{
		public Function_Min() : base(eTokenType.FN_MIN, eOperatorClassification.infix, 17, "min")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			if (operands.size() < 2)
			{
				throw new System.Exception("not enough operands for min() function");
			}
			Token left = operands.pop();
			Token right = operands.pop();
			ParserHelper.makeUnitsSame(left, right);
			// The text reads min(first,second) because the first pop is the second argument. The
			// units follow left after alignment.
			Token result = new Token(eTokenType.NUMBER, left.units, "min(" + right.chars + ","
				+ left.chars + ")",
				System.Math.Min(left.value, right.value));
			operands.push(result);
		}
	}
}
