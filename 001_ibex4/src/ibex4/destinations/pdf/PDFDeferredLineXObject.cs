using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf {
	/// <summary>
	/// A form XObject that stands in for a line whose content is filled in later. At construction
	/// it records the line, its logical page number and the parent's allocated width. It always
	/// reports that it uses fonts, so writeAsPDF gathers them from the object itself.
	/// </summary>
	class PDFDeferredLineXObject : FormXObject, ibex4.interfaces.IEnumerateUsedFonts {

		public PDFDeferredLineXObject(int logical, int objnumber, FOLine line): base(objnumber) {
			_logical_page_number = logical;
			_deferred_line = line;


			// The saved width stays 0 when the line has no parent.
			if (line.getParent() != null) {
				_saved_width_mps = line.getParent().allocation_ipd;
			}

		}

		protected override bool getUsesFonts() {
			return true;
		}

		public void getFonts(RenderingContext rc, ibex4.collections.ExtendedMap<object, object> putHere) {
			// they are being added in writeAsPDF, in the call to addFontsUsedByObject
		}


		public FOLine getDeferredLine() {
			return _deferred_line;
		}

		public int getLogicalPageNumber() {
			return _logical_page_number;
		}

		public int getPhysicalPageNumber() {
			return _physical_page_number;
		}

		public int getSavedWidthMps() {
			return _saved_width_mps;
		}

		int _logical_page_number;
		const int _physical_page_number = 0;   // don't know this number yet
		FOLine _deferred_line;
		int _saved_width_mps;

	}

}
