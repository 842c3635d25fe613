/*
 * Writes its string as Unicode through the context, possibly encrypted for the containing object.
 * A null string writes nothing at all.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {
	internal class PrimitiveStringUnicode : PrimitiveString {

		public PrimitiveStringUnicode(PDFObject container, string u) : base(container, u) { 

		}

		public override void writeAsPDF(RenderingContext rc) {

			if (_contents != null) {

				Run temp = new Run(12f, rc.getFallbackFontHandle(), 0);

				rc.writePotentiallyEncryptedStringAsUnicode(getContainingObject(), _contents);

			}


		}


	}

}
