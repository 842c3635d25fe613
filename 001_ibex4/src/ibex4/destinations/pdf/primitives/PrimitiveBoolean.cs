/*
 * A PDF boolean. The private constructor means the shared True and False instances are the only
 * values, and each writes its keyword literally.
 */
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {
	internal class PrimitiveBoolean : Primitive {

		public static readonly PrimitiveBoolean True = new PrimitiveBoolean(true);
		public static readonly PrimitiveBoolean False = new PrimitiveBoolean(false);

		private bool value_;

		private PrimitiveBoolean(bool v) {
			value_ = v;
		}

		public override void writeAsPDF(RenderingContext rc) {
			if (value_) {
				rc.write("true");
			}
			else {
				rc.write("false");
			}
		}
	}
}
