using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf.maths.functions {
	/**
		 * '3' the PDF flag for stitching functions, which use other functions to generate
		 * the values after dividing and mapping the input.
		 */
	internal class StitchingFunction : EncodingFunction {
		/// <summary>
		/// Boundaries between the subdomains; addEntries treats any value above 1 as a percentage.
		/// </summary>
		protected ExtendedList<float> _bounds;

		/*
		 * The domain value must be a 2-element array, mapping the input provided
		 * by 'Decode' to the outboudn bounds of the to-be-used functions in 'Functions'.
		 * Should have one function more than 'Bounds' has entries!
		 * Functions are expected to be used in the 'functions' DictionaryData to match the
		 * 'Bounds'.
		 * The 'Encode' sections maps the subdomains to the domains of the functions.
		 * Note that the domain provided by 'Domain' always has to be the union of all the
		 * subdomains provided by 'Bounds' and its size has to be 2, since 'Functions' is
		 * mapped against 'Bounds'.
		 */
		public StitchingFunction(ExtendedList<object> domain, ExtendedList<object> range, ExtendedList<object> functions, ExtendedList<float> bounds, ExtendedList<object> encodes) {
			_functions = functions;
			_bounds = bounds;
			_encode = encodes;
			_domain = domain;
			_range = range;
		}

		/// <summary>
		/// Writes a type 3 dictionary. Each function goes in as an indirect reference, so every
		/// item in _functions must be a PDFObject.
		/// </summary>
		protected override void addEntries(RenderingContext rc) {
			addEntry(Names.FUNCTION_TYPE, new PrimitiveInteger(3));
			appendDomain();
			appendRange();
			if (_functions != null) {
				var w = new PrimitiveArrayExpandable();
				foreach (PDFObject po in _functions) {
					w.add(new IndirectReference(po));
				}
				addEntry(Names.FUNCTIONS, w);
			}
			appendEncode();
			if (_bounds != null) {
				// bounds given as percentages are scaled to the range 0 to 1
				for (var e = 0; e < _bounds.size(); e++) {
					// This rewrites _bounds in place: 50 becomes 0.5, and values of 1 or less are
					// kept.
					var f = _bounds.getAt(e);
					if (f > 1.0f) {
						f = f / 100f;
						_bounds.setAt(e, f);
					}
				}
				appendArray(Names.BOUNDS, _bounds.ToArray());
			}
			else if (_functions != null && _functions.size() > 0) {
				// Without bounds, the functions get equal shares of 0 to 1: four functions give
				// 0.25, 0.5 and 0.75, and a single function gives an empty array.
				var functions = (float)_functions.size();
				var b = new float[(int)functions - 1];
				for (var i = 0; i + 1 < functions; i++) {
					b[i] = (i + 1) / functions;
				}
				addEntry(Names.BOUNDS, new PrimitiveArrayOfFloats(b));
			}
		}
	}
}
