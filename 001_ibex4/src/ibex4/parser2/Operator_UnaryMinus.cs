/*
 * Prefix "-" at precedence 4 that negates one operand.
 */
namespace ibex4.parser2
{
	class Operator_UnaryMinus: Operator
	{
		public Operator_UnaryMinus() : base(eTokenType.UNARY_MINUS, eOperatorClassification.prefix, 4, "-")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			if (operands.size() < 1)
			{
				throw new System.Exception("not enough operands for negation");
			}
			Token t = operands.pop();
			// The token is changed in place, so its units and text stay the same.
			t.value = -t.value;
			operands.push(t);
		}
	}
}
