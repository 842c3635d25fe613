/*
 * Path step that fills the current path through the text state, using no path parameters.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.destinations.pdf;

namespace ibex4.pathcomponents
{
	internal class Fill : PathComponent
	{
		override public void execute(RenderingContext rc, PointPath path, TextState ts)
		{
			ts.fill(rc);
		}
	}
}
