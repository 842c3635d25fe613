/*
 * Prefix function "available" that pushes a PT length: the container's
 * getCumulativeOffsetFromReferenceAreaV result divided by 1000. When the parser has no container
 * it pushes 0.
 */
using constants=ibex4.constants;
using Logger = ibex4.logging.Logger;
using logical=ibex4.logical;
using helpers=ibex4.utils.helpers;
using properties=ibex4.properties;

namespace ibex4.parser2
{
	class Function_Available: Operator
	{
		public Function_Available(): base(eTokenType.FN_AVAILABLE, eOperatorClassification.prefix, 21, "available")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			int my_result = 0;
			logical.ObjectWithAttributes container = parser.getContainer();
			if (container != null)
			{
				ibex4.renderer.RenderingContext rc = container.getRC();
				my_result = container.getCumulativeOffsetFromReferenceAreaV(false, true);
			}
			// The integer division happens before the float cast, so an offset of 12345 becomes
			// 12, not 12.345.
			Token t = new Token(eTokenType.NUMBER, constants.eUnits.PT, "", (float)(my_result/1000));
			operands.push(t);
		}
	}
}
