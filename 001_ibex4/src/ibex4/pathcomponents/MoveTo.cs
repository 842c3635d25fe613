/*
 * Path step that moves to x and then y, read in that order from the path's parameters. skipParams
 * reads the same two values, so later steps stay aligned.
 */
namespace ibex4.pathcomponents
{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.destinations.pdf;

	internal class MoveTo : PathComponent
	{
		public override void execute(RenderingContext rc, PointPath path, TextState ts)
		{
			ts.moveTo(rc, path.getParam(), path.getParam());
		}

		public override void skipParams(PointPath path)
		{
			path.getParam();
			path.getParam();
		}
	}
}
