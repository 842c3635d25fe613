/*
 * Declares number-rows-spanned as an IntegerInherit property whose start value is 1, meaning a
 * cell that covers only its own row.
 */
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the number of rows spanned by a table-cell.
	/// </summary>
	internal class NumberRowsSpannedProperty : IntegerInherit
	{
		public static string getPropertyName()
		{
			return "number-rows-spanned";
		}

		public override short getId()
		{
			return 205;
		}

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

		/// <summary>
		/// Adds nothing to the base constructor; setSpecified and the stored value come from
		/// IntegerInherit.
		/// </summary>
		public NumberRowsSpannedProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
