/*
 * Path step that saves the graphics state through the text state and reads no path parameters.
 */
namespace ibex4.pathcomponents
{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.destinations.pdf;

	internal class Push : PathComponent
	{
		override public void execute(RenderingContext rc, PointPath path, TextState ts)
		{
			ts.pushGraphicsState(rc);
		}
	}
}
