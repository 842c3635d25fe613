/*
 * Declares merge-ranges-across-index-key-references with the same keyword pair and start value as
 * the other merge properties; only its name and id differ.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether page ranges of different index-key references are merged.
	/// </summary>
	internal class MergeRangesAcrossIndexKeyReferencesProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "merge-ranges-across-index-key-references";
		}

		public override short getId()
		{
			return 231;
		}

		/// <summary>
		/// merge is set through setSpecified, so the start value is handled like a specified one,
		/// and getDefault must return the same text.
		/// </summary>
		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "merge");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "merge";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public MergeRangesAcrossIndexKeyReferencesProperty(RenderingContext rc) : base(rc, "merge", "leave-separate")
		{
		}
	}
}
