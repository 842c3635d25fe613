/*
 * Defines ends-row as an enumerated property that accepts "true", "false", "inherit" or an
 * expression, and starts as "false".
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether this table-cell ends a row.
	/// </summary>
	internal class EndsRowProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "ends-row";
		}

		public override short getId()
		{
			return 201;
		}

		public override void initialise(RenderingContext rc)
		{
			// For example, " true " is trimmed and accepted, while "yes" is logged and leaves the
			// stored value unchanged.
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

		public EndsRowProperty(RenderingContext rc) : base(rc, "true", "false")
		{
		}
	}
}
