/*
 * Path step that stores a Bezier end point and two control points given at construction. It sends
 * them to the text state instead of reading parameters from the path.
 */
namespace ibex4.pathcomponents
{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.destinations.pdf;

	internal class CurveTo : PathComponent
	{
		private XY _control1;
		private XY _control2;
		private int _x;
		private int _y;

		public CurveTo(int x
			, int y
			, XY control1
			, XY control2)
		{
			this._x = x;
			this._y = y;
			this._control1 = control1;
			this._control2 = control2;
		}

		public int getX()
		{
			return this._x;
		}

		public int getY()
		{
			return this._y;
		}

		public override void execute(RenderingContext rc, PointPath path, TextState ts)
		{
			ts.bezierCurveToMps(rc, _x, _y, _control1, _control2);
		}
	}
}
