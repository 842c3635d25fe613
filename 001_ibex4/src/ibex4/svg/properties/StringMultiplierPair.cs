/*
 * Pairs a string with a float multiplier that starts at 1.
 */
namespace ibex4.svg.properties
{
	class StringMultiplierPair
	{
		public  string str;
		public float multiplier;

		public StringMultiplierPair(string astring)
		{
			str = astring;
			multiplier = 1.0f;
		}
	}
}
