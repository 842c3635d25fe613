using constants=ibex4.constants;
using Logger = ibex4.logging.Logger;

namespace ibex4.parser2
{
	class Operator_Divide: Operator
	{
		// X div Y
		public Operator_Divide() : base(eTokenType.DIVIDE, eOperatorClassification.infix, 11, "div")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			if (operands.size() < 2)
			{
				throw new System.Exception("not enough operands for divide");
			}
			// Operand order is as in subtraction: right is the dividend and left the divisor.
			Token left = operands.pop();
			Token right = operands.pop();
			ParserHelper.makeUnitsSame(left, right);
			Token result=null;
			if (left.value == 0)
			{
				// I've found instances where a degenerate table has zero width columns
				//  division by zero should never occur, but I'm going to treat it with
				//  leniency and not fail
				Logger.getLogger().info("ignoring divide by zero in expression");
				// The dividend is returned unchanged, so 6 div 0 yields 6 in the divisor's units.
				result = new Token(eTokenType.NUMBER, left.units, right.chars + "/" + left.chars,
					(right.value));

			}
			else
			{
				result = new Token(eTokenType.NUMBER, left.units, right.chars + "/" + left.chars,
					(right.value / left.value));
			}
			// After division, MPS and scalar results become whole numbers: 5 div 2 gives 2.5,
			// which rounds half to even to 2.
			if (result.units == constants.eUnits.MPS || result.units == constants.eUnits.SCALAR)
			{
				// round it off to whole mps/1/1
				result.value = (float)System.Math.Round(result.value, 0);
			}
			operands.push(result);
		}
	}
}
