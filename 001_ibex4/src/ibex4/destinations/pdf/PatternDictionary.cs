/*
 * A PDF dictionary, created with object number 0, that carries a resource name built from the
 * constructor string.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;


namespace ibex4.destinations.pdf {
	class PatternDictionary : PDFDictionary {

		public PatternDictionary(string name) : base(0) {
			_name = new Name(name);
		}

		Name _name;

		public Name getName() {
			return _name;
		}

	}

}
