/*
 * Path step that fills the current path with the even-odd rule through the text state.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.destinations.pdf;

namespace ibex4.pathcomponents
{
	internal class FillUsingEvenOddRule : PathComponent
	{
		override public void execute(RenderingContext rc, PointPath path, TextState ts)
		{
			ts.fillUsingEvenOddRule(rc);
		}
	}
}
