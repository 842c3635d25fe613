/*
 * The PDF null object, kept as a single shared instance whose keyword bytes are encoded once and
 * reused on every write.
 */
using ibex4.utils.helpers;
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {
	internal class PrimitiveNull : Primitive {

		public static readonly PrimitiveNull Instance = new PrimitiveNull();

		private static readonly byte[] NULL = ByteHelper.getBytes("null");

		private PrimitiveNull() { }

		public override void writeAsPDF(RenderingContext rc) {
			rc.write(NULL);
		}
	}
}
