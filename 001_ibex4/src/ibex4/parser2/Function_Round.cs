/*
 * Prefix function "round" at precedence 17. It pushes a new token that keeps the argument's units
 * and has its value rounded to a whole number and no text.
 */
using constants=ibex4.constants;
using Logger = ibex4.logging.Logger;
using System;
using logical=ibex4.logical;
using helpers=ibex4.utils.helpers;
using properties=ibex4.properties;

namespace ibex4.parser2
{
	class Function_Round: Operator
	{
		public Function_Round(): base(eTokenType.FN_ROUND, eOperatorClassification.prefix, 17, "round")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			if (operands.size() < 1)
			{
				throw new System.Exception("not enough operands for round()");
			}
			Token right = operands.pop();
			Token result = new Token(eTokenType.NUMBER, right.units,  (String)null,
				(float)System.Math.Round(right.value + 0.000000001));
			operands.push(result);
		}
	}
}
