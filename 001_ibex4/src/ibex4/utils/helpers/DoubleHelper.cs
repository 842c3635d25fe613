/*
 * Parses with the invariant culture, so a dot is the decimal separator whatever the machine's
 * locale.
 */
using ibex4.formattingobjects;
namespace ibex4.utils.helpers 
{ 
	internal class DoubleHelper
	{
		public static double Parse(string s)
		{
			return double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static double doubleFromObject(object obj)
		{
			// Null gives 0.0 and a boxed float is widened. Any other boxed type except double
			// throws InvalidCastException.
			if (obj == null)
			{
				return 0.0;
			} else if (obj is float)
			{
				return (float)obj;
			} else return (double)obj;
		}
	}
}
