/*
 * Declares relative-align as an enumerated property that takes before or baseline and starts at
 * before.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the alignment between two or more areas in the block-progression-direction.
	/// </summary>
	internal class RelativeAlignProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "relative-align";
		}

		public override short getId()
		{
			return 97;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "before");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "before";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		/// <summary>
		/// The keyword list goes to EnumProperty. The default, before, is set by initialise,
		/// returned by getDefault and is the first of the two entries.
		/// </summary>
		public RelativeAlignProperty(RenderingContext rc) : base(rc, "before", "baseline")
		{
		}
	}
}
