/*
 * Declares table-layout as an enumerated property that takes auto or fixed and starts at auto.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the algorithm used to lay out the table.
	/// </summary>
	internal class TableLayoutProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "table-layout";
		}

		public override short getId()
		{
			return 206;
		}

		public override void initialise(RenderingContext rc)
		{
			// The default is applied by calling setSpecified, the same method other property
			// classes here override to handle keywords such as auto.
			setSpecified(rc, "auto");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "auto";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public TableLayoutProperty(RenderingContext rc) : base(rc, "auto", "fixed")
		{
		}
	}
}
