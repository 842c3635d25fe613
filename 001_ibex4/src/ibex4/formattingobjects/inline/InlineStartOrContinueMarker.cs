using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// StartMarker is a class which holds padding information relating to
	/// the start of an inline area.
	/// </summary>
	abstract class InlineStartOrContinueMarker : InlineMarker
	{
		/// <summary>
		/// Adds nothing to InlineMarker; it only groups start and continuation markers under one
		/// type.
		/// </summary>
		public InlineStartOrContinueMarker(RenderingContext rc, FOInline owner) : base(rc, owner)
		{
		}
	}
}
