using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// Base of the markers placed in a line at a boundary of an inline area (where its start
	/// or end edge, with its borders and padding, falls on the line).
	/// </summary>
	internal abstract class InlineContainerBoundaryBase : InlineMarker
	{
		public InlineContainerBoundaryBase(RenderingContext rc, FOInline owner) : base(rc, owner)
		{
		}
	}
}
