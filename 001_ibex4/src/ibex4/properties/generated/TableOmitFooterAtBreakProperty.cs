/*
 * Declares table-omit-footer-at-break as a true/false enumerated property that starts at false.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether the table-footer is omitted where the table is broken.
	/// </summary>
	internal class TableOmitFooterAtBreakProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "table-omit-footer-at-break";
		}

		public override short getId()
		{
			return 207;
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
		/// It has the same keyword list and default as table-omit-header-at-break. The two classes
		/// differ only in name, id and summary, so edits to one are easily made to the other.
		/// </summary>
		public TableOmitFooterAtBreakProperty(RenderingContext rc) : base(rc, "true", "false")
		{
		}
	}
}
