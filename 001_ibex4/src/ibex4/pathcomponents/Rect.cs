/*
 * Path step that draws a rectangle fixed at construction. It passes left, top, width and the
 * negated height, so a height of 20 goes out as -20.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.destinations.pdf;

namespace ibex4.pathcomponents
{
	internal class Rect : PathComponent
	{
		public Rect(int top, 
			int left, 
			int width, 
			int height)
		{
			this._top = top;
			this._left = left;
			this._width = width;
			this._height = height;
		}

		override public void execute(RenderingContext rc, PointPath path, TextState ts)
		{
			ts.rect(rc,  _left, _top, _width, -_height);
		}

		public int _top;
		public int _left;
		public int _width;
		public int _height;
	}
}
