using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf.maths.functions {
	/**
	 * For a Type 2 function, the domain must be one dimensional; the range can be of
	 * any dimension greater than 0.
	 * '2' the PDF flag for an exponential interpolation function.
	 */
	internal class ExponentialInterpolationFunction : AbstractFunction {
		protected float[] _cZero;

		protected float[] _cOne;

		protected double _interpolationExponentN = 1D;

		/*
		 * cZero is called the starting range in SVG and
		 * cOne is the stopping range, this is relayed in input arguments in respective order
		 * Exponent expoN can be any non negative number. 
		 */
		public ExponentialInterpolationFunction(ExtendedList<object> domain, ExtendedList<object> range, float[] CZero, float[] COne, double interpolationExponentN) {
			_cZero = CZero;
			_cOne = COne;
			_interpolationExponentN = interpolationExponentN;
			_domain = domain;
			_range = range;
		}

		protected override void addEntries(RenderingContext rc) {
			// Function type 2 is exponential interpolation, with y = C0 + x^N × (C1 − C0). With C0
			// [0], C1 [1] and x 0.25, N 1 gives 0.25 and N 2 gives 0.0625.
			addEntry(Names.FUNCTION_TYPE, new PrimitiveInteger(2));
			appendDomain();
			appendRange();
			// C0 and C1 should have the same length, one value per output component.
			appendArray(Names.C0, _cZero);
			appendArray(Names.C1, _cOne);
			addEntry(Names.N, new PrimitiveFloat(_interpolationExponentN));
		}
	}
}
