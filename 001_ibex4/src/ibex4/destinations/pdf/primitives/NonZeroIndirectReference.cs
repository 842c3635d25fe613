using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {
	internal class NonZeroIndirectReference : Primitive {
		private int _number;

		public NonZeroIndirectReference(int n) {
			_number = n;//number is excepted not to be zero.
		}

		/// <summary>
		/// Writes "n 0 R", a reference to generation 0. The trailing space separates it from the
		/// next token.
		/// </summary>
		public override void writeAsPDF(RenderingContext rc) {
			rc.write(_number);
			rc.write(" 0 R ");
		}
	}
}
