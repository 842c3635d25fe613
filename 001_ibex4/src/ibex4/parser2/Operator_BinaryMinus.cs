/*
 * Infix "-" at precedence 4. It aligns units, then subtracts the top operand from the one beneath
 * it.
 */
using constants=ibex4.constants;
using Logger = ibex4.logging.Logger;

namespace ibex4.parser2
{
	class Operator_BinaryMinus: Operator
	{
		public Operator_BinaryMinus() : base(eTokenType.INFIX_MINUS, eOperatorClassification.infix, 4, "-")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			if (operands.size() < 2)
			{
				throw new System.Exception("not enough operands for subtraction");
			}
			// The top of the stack is the right-hand operand. For 10 - 3, left is 3 and right is
			// 10, which gives 7 with the text "10-3".
			Token left = operands.pop();
			Token right = operands.pop();
			ParserHelper.makeUnitsSame(left, right);
			Token result = new Token(eTokenType.NUMBER, left.units, right.chars + "-" + left.chars,
				right.value - left.value
				);
			operands.push(result);
		}
	}
}
