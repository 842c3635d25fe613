/*
 * Declares merge-pages-across-index-key-references. Like the merge-ranges and merge-sequential
 * properties, it chooses between merge and leave-separate and starts as merge.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether page numbers of different index-key references are merged.
	/// </summary>
	internal class MergePagesAcrossIndexKeyReferencesProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "merge-pages-across-index-key-references";
		}

		public override short getId()
		{
			return 229;
		}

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

		/// <summary>
		/// The keyword order puts merge first, and merge is also the value initialise sets and
		/// getDefault returns.
		/// </summary>
		public MergePagesAcrossIndexKeyReferencesProperty(RenderingContext rc) : base(rc, "merge", "leave-separate")
		{
		}
	}
}
