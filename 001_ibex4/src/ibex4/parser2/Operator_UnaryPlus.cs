/*
 * Prefix "+" at precedence 4. It leaves its single operand unchanged and only checks that the
 * operand exists.
 */
using constants=ibex4.constants;

namespace ibex4.parser2
{
	class Operator_UnaryPlus: Operator
	{
		public Operator_UnaryPlus() : base(eTokenType.PLUS, eOperatorClassification.prefix, 4, "+")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			if (operands.size() < 1)
			{
				throw new System.Exception("not enough operands for addition");
			}
			// The pop and push return the same token to the stack.
			Token t = operands.pop();
			operands.push(t);
		}
	}
}
