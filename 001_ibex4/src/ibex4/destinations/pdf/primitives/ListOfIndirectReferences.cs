using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {
	/* used for Dests dictionary, Kids and Annots arrays */

	class ListOfIndirectReferences : Primitive {

		/// <summary>
		/// Both reference kinds are kept together. writeAsPDF casts each entry to IWriteableAsPDF.
		/// </summary>
		public void add(IndirectReference reference) {
			data.push_back(reference);
		}

		public void add(IndirectReferenceStub reference) {
			data.push_back(reference);
		}


		public long size() {
			return data.Count;
		}

		public override void writeAsPDF(RenderingContext rc) {
			rc.openSquare();
			for (int i = 0; i < data.Count; i++) {
				if (i > 0) {
					rc.space();
				}
				IWriteableAsPDF writeable = (IWriteableAsPDF)data[i];
				writeable.writeAsPDF(rc);

				// Without these, Acrobat 3 can't view a document with a page containing more than about 300 annotations.
				if (i != 0) {
					if (i % 12 == 0) {
						rc.cr();
					}
				}
			}
			rc.closeSquare();
		}

		


		private ExtendedList<object> data = new ExtendedList<object>();

	}

}
