/*
 * Declares writing-mode as an enumerated property over sixteen direction keywords, starting at
 * lr-tb.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the block-progression-direction and the inline-progression-direction.
	/// </summary>
	internal class WritingModeProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "writing-mode";
		}

		public override short getId()
		{
			return 215;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "lr-tb");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "lr-tb";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		/// <summary>
		/// The sixteen keywords run from paired forms such as lr-tb and tb-rl through the
		/// alternating and inverting forms to the short forms lr, rl and tb. lr-tb, the default
		/// from initialise and getDefault, comes first.
		/// </summary>
		public WritingModeProperty(RenderingContext rc) : base(rc, "lr-tb", "rl-tb", "tb-rl", "tb-lr", "bt-lr", "bt-rl", "lr-bt", "rl-bt", "lr-alternating-rl-bt", "lr-alternating-rl-tb", "lr-inverting-rl-bt", "lr-inverting-rl-tb", "tb-lr-in-lr-pairs", "lr", "rl", "tb")
		{
		}
	}
}
