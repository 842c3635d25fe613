/*
 * Declares number-columns-repeated as an integer property built on IntegerInherit. It starts at 1,
 * so a column specification counts once unless it is set otherwise.
 */
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the repetition of a table-column specification n times.
	/// </summary>
	internal class NumberColumnsRepeatedProperty : IntegerInherit
	{
		public static string getPropertyName()
		{
			return "number-columns-repeated";
		}

		public override short getId()
		{
			return 202;
		}

		/// <summary>
		/// The default is passed as the text 1 to IntegerInherit's setSpecified, which this class
		/// does not override.
		/// </summary>
		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "1");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "1";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public NumberColumnsRepeatedProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
