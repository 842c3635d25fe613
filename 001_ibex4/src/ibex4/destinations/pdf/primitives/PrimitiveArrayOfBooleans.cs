/*
 * Writes a bool array as a PDF array of true and false keywords separated by single spaces, for
 * example [true false]. setValues replaces the array that the next write uses.
 */
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {

	internal class PrimitiveArrayOfBooleans : Primitive {

		private bool[] values;


		public PrimitiveArrayOfBooleans(bool[] _v)	{
			values = _v;
		}


		public override void writeAsPDF(RenderingContext rc) {

			rc.openSquare();
			
			for (int n = 0; n < values.Length; n++) {

				if (n > 0) {  rc.space();  }


				if (values[n] == true) {

					rc.write("true"); 

				} else {

					rc.write("false"); 

				}

			
			}

			rc.closeSquare();

		}

		public void setValues(bool[] _new) {

			values = _new;

		}

		public bool[] getValues() {

			return values;

		}

	}

}
