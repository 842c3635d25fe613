/*
 * Declares merge-sequential-page-numbers, whose value is chosen from merge and leave-separate and
 * begins as merge.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether sequential page numbers are merged into a range.
	/// </summary>
	internal class MergeSequentialPageNumbersProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "merge-sequential-page-numbers";
		}

		public override short getId()
		{
			return 230;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "merge");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "merge";
		}

		/// <summary>
		/// Returns the static getPropertyName result, so the name seen through an instance and the
		/// name used without one never differ.
		/// </summary>
		public override string getName()
		{
			return getPropertyName();
		}

		public MergeSequentialPageNumbersProperty(RenderingContext rc) : base(rc, "merge", "leave-separate")
		{
		}
	}
}
