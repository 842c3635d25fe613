/*
 * Base for PDF function dictionaries. writeAsPDF lets the subclass add its entries before the base
 * dictionary is written, and the helpers here supply the shared Domain, Range and stream entries.
 */
using System.Text;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.maths.shading;

namespace ibex4.destinations.pdf.maths.functions {
	internal abstract class AbstractFunction : MathObject {
		/// <summary>
		/// Fills the shared ZERO_ONE pair with 0 and 1, the fallback Domain used by appendDomain.
		/// </summary>
		static AbstractFunction() {
			ZERO_ONE[0] = 0.0f;
			ZERO_ONE[1] = 1.0f;
		}

		protected ExtendedList<object> _domain = null;
		protected ExtendedList<object> _range = null;
		protected StringBuilder _functionDataStream = null;

		public AbstractFunction() { }

		protected abstract void addEntries(RenderingContext rc);

		public override void writeAsPDF(RenderingContext rc) {
			addEntries(rc);
			base.writeAsPDF(rc);
		}

		protected void appendDomain() {
			if (_domain != null) {
				appendArray(Names.DOMAIN, _domain);
			}
			else {
				// A missing domain is written as [0 1].
				appendArray(Names.DOMAIN, ZERO_ONE);
			}
		}

		/// <summary>
		/// Range is left out entirely when none was given.
		/// </summary>
		protected void appendRange() {
			if (_range != null) {
				appendArray(Names.RANGE, _range);
			}
		}

		protected void appendStreamAndLength(RenderingContext rc) {
			// Without function data only Length 0 is added and no stream is written. Otherwise
			// Length is the byte count of the encoded data, and that data then goes out through
			// the potentially encrypted stream path.
			if (_functionDataStream == null) {
				addEntry(Names.LENGTH, new PrimitiveInteger(0));
			}
			else {
				var b = ByteHelper.getBytes(_functionDataStream);
				addEntry(Names.LENGTH, new PrimitiveInteger(b.Length));
				rc.startStream();
				rc.writeStreamPotentiallyEncrypted(this, b);
				rc.endStream();
			}
		}
	}
}
