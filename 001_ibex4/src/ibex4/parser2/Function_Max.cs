/*
 * Function "max", classified as a function opener at precedence 17. It pops two numbers, aligns
 * their units and pushes the larger one.
 */
using constants=ibex4.constants;
using Logger = ibex4.logging.Logger;
using System;
using logical=ibex4.logical;
using helpers=ibex4.utils.helpers;
using properties=ibex4.properties;

namespace ibex4.parser2
{
	class Function_Max: Operator
	{
		public Function_Max(): base(eTokenType.FN, eOperatorClassification.function_open, 17, "max")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			if (operands.size() < 2)
			{
				throw new System.Exception("not enough operands for max() function");
			}
			Token left = operands.pop();
			// The first token popped is the second argument, so the text reads max(first,second).
			Token right = operands.pop();
			ParserHelper.makeUnitsSame(left, right);
			// The units come from left after alignment. For max(10pt, 2), the unitless 2 adopts PT
			// and the result is 10 PT.
			Token result = new Token(eTokenType.NUMBER, left.units, "max(" + right.chars + ","
				+ left.chars + ")",
				System.Math.Max(left.value, right.value));
			operands.push(result);
		}
	}
}
