/*
 * Path step that writes the PDF dash operator with equal 3-unit dashes and gaps, starting at phase
 * 0.
 */
namespace ibex4.pathcomponents
{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.destinations.pdf;

	internal class Dashed : PathComponent
	{
		public override void execute(RenderingContext rc, PointPath path, TextState ts)
		{
			rc.write("[3] 0 d");
		}
	}
}
