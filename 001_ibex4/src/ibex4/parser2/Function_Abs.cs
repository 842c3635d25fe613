/*
 * Prefix function "abs" at precedence 17. It needs one operand and replaces that operand's value
 * with its absolute value.
 */
namespace ibex4.parser2
{
	class Function_Abs: Operator
	{
		public Function_Abs(): base(eTokenType.FN, eOperatorClassification.prefix, 17, "abs")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			if (operands.size() < 1)
			{
				throw new System.Exception("not enough operands for abs()");
			}
			// The popped token is changed in place and pushed back, so its units and text stay as
			// they were.
			Token right = operands.pop();
			right.value = System.Math.Abs(right.value);
			operands.push(right);
		}
	}
}
