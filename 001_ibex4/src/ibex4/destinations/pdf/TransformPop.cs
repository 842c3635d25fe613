/*
 * A graphic object whose whole PDF output is a pop of the graphics state, made through the text
 * state.
 */
using ibex4.renderer;

namespace ibex4.destinations.pdf {

	internal class TransformPop : GraphicObject {


		public TransformPop() : base() {}



		public override void writeAsPDF(RenderingContext rc, TextState pts)  {
			pts.popGraphicsState(rc);
		}

	}

}
