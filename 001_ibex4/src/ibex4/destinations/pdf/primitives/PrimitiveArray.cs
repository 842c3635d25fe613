/*
 * Writes an object array inside square brackets. Each element that implements IWriteableAsPDF
 * writes itself, and any other element is skipped.
 */
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {

	internal class PrimitiveArray : Primitive {

		private object[] values;


		public PrimitiveArray(object[] _v)	{
			values = _v;
		}


		public override void writeAsPDF(RenderingContext rc) {

			rc.openSquare();
			
			for (int n = 0; n < values.Length; n++) {

				if (values[n] is ibex4.interfaces.IWriteableAsPDF) {

					((ibex4.interfaces.IWriteableAsPDF)values[n]).writeAsPDF(rc);

				} 
			
			}

			rc.closeSquare();

		}

	}

}
