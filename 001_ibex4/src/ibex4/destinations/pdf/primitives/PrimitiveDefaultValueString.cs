/*
 * Writes its string through the fallback font. A temporary size-12 Run on that font turns the text
 * into letters and escapes them. Each doubled backslash followed by n is then replaced by
 * backslash r, and the context writes the result, possibly encrypted, for the containing object. A
 * null string writes nothing.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {

	internal class PrimitiveDefaultValueString : PrimitiveString {

		public PrimitiveDefaultValueString(PDFObject container, string u) : base(container, u) { 

		}

		public override void writeAsPDF(RenderingContext rc) {

			if (_contents != null) {

				//Set the font to the fallback font. 
				int handley = rc.getFallbackFontHandle();


				Run crlf = new Run(12f, handley,  0);

				ExtendedList<object> text_sequence = crlf.convertStringToLetters(rc, _contents, handley);
			
				System.Text.StringBuilder _contents2 = crlf.escapeTextInPlace(rc, text_sequence);
			
				_contents2.Replace("\\\\n","\\r");

				rc.writePotentiallyEncryptedString(getContainingObject(), _contents2);


			}


		}


	}

}
