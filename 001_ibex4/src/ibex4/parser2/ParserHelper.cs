/*
 * Static helper that gives two operand tokens matching units before arithmetic.
 */
using constants=ibex4.constants;

namespace ibex4.parser2
{
	class ParserHelper
	{
		/// <summary>
		/// The private constructor prevents instances.
		/// </summary>
		private ParserHelper()
		{
		}

		public static void makeUnitsSame(Token left, Token right)
		{
			if (left == null || right == null)
			{
				return;
			}
			if (left.units == right.units)
			{
				return;
			}
			Token orig_left = left;
			// A side whose units are NONE or SCALAR takes the other side's units without changing
			// its value, so 2 paired with 10pt becomes 2pt. Only when both sides carry other units
			// is right converted to left's units.
			if (left.units == constants.eUnits.NONE || left.units == constants.eUnits.SCALAR)
			{
				left.units = right.units;
			}
			else if (right.units == constants.eUnits.NONE || right.units == constants.eUnits.SCALAR)
			{
				right.units = left.units;
			}
			else
			{
				right.convertUnitsTo(left.units);
			}
		}
	}
}
