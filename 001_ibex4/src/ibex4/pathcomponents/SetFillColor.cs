/*
 * Path step that keeps a colour given at construction and sets it as the non-stroking (fill)
 * colour on the text state. getColor returns the stored colour.
 */
namespace ibex4.pathcomponents
{
	using ibex4.color;
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.destinations.pdf;

	internal class SetFillColor : PathComponent
	{
		private FOColour _color;

		public SetFillColor(FOColour color)
		{
			this._color = color;
		}

		public FOColour getColor()
		{
			return this._color;
		}

		public override void execute(RenderingContext rc, PointPath path, TextState ts)
		{
			ts.setNonStrokingColor(rc, this._color);
		}
	}
}
