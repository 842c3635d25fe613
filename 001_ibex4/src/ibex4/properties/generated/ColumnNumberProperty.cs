using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the column number of a table-column or a table-cell. 0 means not given: the table numbers it by its position.
	/// </summary>
	internal class ColumnNumberProperty : IntegerInherit
	{
		public static string getPropertyName()
		{
			return "column-number";
		}

		public override short getId()
		{
			return 198;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "0");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "0";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public ColumnNumberProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
