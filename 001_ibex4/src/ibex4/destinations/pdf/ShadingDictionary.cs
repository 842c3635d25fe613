using System.Text;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;


namespace ibex4.destinations.pdf {

	/// <summary>
	/// A PDF dictionary whose resource name is "sh" followed by its object number. For example,
	/// object 12 gives sh12.
	/// </summary>
	class ShadingDictionary : PDFDictionary {



		public Name getName() {
			StringBuilder sb = new StringBuilder("sh");
			sb.Append(getNumber());
			return new Name(sb.ToString());
		}



	}

}
