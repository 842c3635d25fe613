/*
 * Path step that writes the PDF dash operator with 1-unit dashes and gaps, starting at phase 1.
 */
namespace ibex4.pathcomponents
{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.destinations.pdf;

	internal class Dotted : PathComponent
	{
		public override void execute(RenderingContext rc, PointPath path, TextState ts)
		{
			rc.write("[1] 1 d");
		}
	}
}
