/*
 * Declares starts-row as a true/false enumerated property for table cells, starting at false.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether this table-cell starts a row.
	/// </summary>
	internal class StartsRowProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "starts-row";
		}

		public override short getId()
		{
			return 204;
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
		/// The two keywords go to EnumProperty in the order true, false. The default false, shared
		/// by initialise and getDefault, is the second.
		/// </summary>
		public StartsRowProperty(RenderingContext rc) : base(rc, "true", "false")
		{
		}
	}
}
