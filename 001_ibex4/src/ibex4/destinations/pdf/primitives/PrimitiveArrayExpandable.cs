using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {
	internal class PrimitiveArrayExpandable : Primitive {
		private ExtendedList<object> _values = new ExtendedList<object>();

		public override void writeAsPDF(RenderingContext rc) {
			// An empty array writes nothing at all, not even the square brackets.
			if (_values.Count == 0) {
			} else {
				// Only IWriteableAsPDF values are written. Any other value is passed over
				// silently.
				rc.openSquare();
				// Write the values, putting a space character in between
				for (int i = 0; i < _values.Count; i++) {
					// Write out indirect references
					if (_values[i] is IWriteableAsPDF) {
						((IWriteableAsPDF) _values[i]).writeAsPDF(rc);
						// Put a space in between the elements
						if (i + 1 < _values.Count) {
							// No space goes after the last element.
							rc.space();
						}
					}
				}
				rc.closeSquare();
			}
		}

		public PrimitiveArrayExpandable add(IWriteableAsPDF w) {
			_values.push_back(w);
			return this;
		}

		public bool isEmpty() {
			return _values.Count == 0;
		}

		public int size() {
			if (_values == null) {
				return 0;
			}
			return _values.Count;
		}

	}
}
