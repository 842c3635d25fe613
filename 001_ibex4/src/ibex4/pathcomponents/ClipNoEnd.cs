namespace ibex4.pathcomponents
{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.destinations.pdf;

	/// <summary>
	/// Same as Clip but calls clipNoEnd; the stroke width is still zeroed first.
	/// </summary>
	internal class ClipNoEnd : PathComponent
	{
		public override void execute(RenderingContext rc, PointPath path, TextState ts)
		{
			// When we are clipping, we create a box to do the clip, and if there is a stroke on
			// that, naturally, we get it drawn.
			ts.setStrokeWidth(rc, 0);

			ts.clipNoEnd(rc);
		}
	}
}
