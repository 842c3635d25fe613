/*
 * Declares table-omit-header-at-break as a true/false enumerated property that starts at false.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether the table-header is omitted where the table is broken.
	/// </summary>
	internal class TableOmitHeaderAtBreakProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "table-omit-header-at-break";
		}

		public override short getId()
		{
			return 208;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "false");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "false";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		/// <summary>
		/// It mirrors table-omit-footer-at-break: the same two keywords in the same order and the
		/// same false default, set by initialise and returned by getDefault.
		/// </summary>
		public TableOmitHeaderAtBreakProperty(RenderingContext rc) : base(rc, "true", "false")
		{
		}
	}
}
