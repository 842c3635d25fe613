/*
 * Prefix function "ceiling" at precedence 17. It needs one operand on the stack and throws when
 * the stack is empty.
 */
using constants=ibex4.constants;
using Logger = ibex4.logging.Logger;
using System;
using logical=ibex4.logical;
using helpers=ibex4.utils.helpers;
using properties=ibex4.properties;

namespace ibex4.parser2
{
	class Function_Ceiling: Operator
	{
		public Function_Ceiling(): base(eTokenType.FN, eOperatorClassification.prefix, 17, "ceiling")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			if (operands.size() < 1)
			{
				throw new System.Exception("not enough operands for ceiling()");
			}
			// The argument is popped and that same token is pushed back onto the stack.
			Token right = operands.pop();
			operands.push(right);
		}
	}
}
