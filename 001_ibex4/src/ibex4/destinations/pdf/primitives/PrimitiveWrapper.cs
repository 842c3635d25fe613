/*
 * Wraps a primitive as a numbered indirect object. It opens the object, writes the primitive if
 * there is one, ends the line and closes the object.
 */
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {

	internal class PrimitiveWrapper : PDFObject {

		private Primitive _primitive;

		public PrimitiveWrapper(Primitive p) : base(0) {
			_primitive = p;
		}


		public override void writeAsPDF(RenderingContext rc) {

			rc.openObject(getNumber());
			if (_primitive != null) {
				_primitive.writeAsPDF(rc);
			}

			rc.cr();
			rc.closeObject();


		} 

	}


}
