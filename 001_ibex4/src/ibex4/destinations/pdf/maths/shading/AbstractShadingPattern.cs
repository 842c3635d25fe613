/*
 * Common base for PDF shading dictionaries. writeAsPDF writes the colour space and the optional
 * Background, BBox and AntiAlias entries, then calls the subclass's addEntries for the
 * type-specific keys, then writes the dictionary through the base class. The protected append
 * helpers give subclasses default values for Domain, Extend and the bits-per-value keys, and
 * setColorSpace has to be called before writeAsPDF to take effect.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.maths.functions;

namespace ibex4.destinations.pdf.maths.shading {
	/**
		 * This is the root class wrapping shading patterns for PDF. Shading Patterns
		 * do not render geometry to a graphics device like spot colour does as tile
		 * patterns do, instead, they define a 'shading procedure' which blends colours
		 * in a space.
		 * <p/>
		 * See http://partners.adobe.com/public/developer/en/pdf/PDFReference16.pdf
		 * PDF Refernence section 4.6 (Shading Patterns)
		 */
	internal abstract class AbstractShadingPattern : MathObject {
		protected abstract void addEntries(RenderingContext rc);

		/// <summary>
		/// Decides between DeviceCMYK and DeviceRGB when the dictionary is written.
		/// </summary>
		private eDocumentColorSpace _colorSpace = eDocumentColorSpace.RGB;

		protected ExtendedList<object> _background = null;

		protected ExtendedList<object> _bBox = null;

		protected bool _antiAlia = false;

		protected ExtendedList<object> _domain = null;

		protected ExtendedList<object> _transformationMatrix = null;

		protected AbstractFunction _function = null;

		protected ExtendedList<object> _extend = null;

		protected int _bitsPerCoordinate = 0;

		protected int _bitsPerFlag = 0;

		protected ExtendedList<object> _decode = null;

		protected int _bitsPerComponent = 0;

		protected int _verticesPerRow = 0;

		protected AbstractShadingPattern() { }

		public void setColorSpace(eDocumentColorSpace cs) {
			_colorSpace = cs;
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

		protected void appendExtend() {
			if (_extend != null) {
				appendArrayBoolean(Names.EXTEND, _extend);
			}
			else {
				// A missing Extend becomes the shared TRUE_TRUE pair, extending the shading past
				// both ends.
				appendArray(Names.EXTEND, TRUE_TRUE);
			}
		}

		/// <summary>
		/// Function is omitted when none is set. When present it is written as an indirect
		/// reference, so the function object has to be written and numbered elsewhere.
		/// </summary>
		protected void appendFunction() {
			if (_function != null) {
				addEntry(Names.FUNCTION, new IndirectReference(_function));
			}
		}

		public override void writeAsPDF(RenderingContext rc) {
			// Only CMYK maps to DeviceCMYK. The default label falls through to the RGB case, so
			// any other value gives DeviceRGB.
			switch (_colorSpace) {
				case eDocumentColorSpace.CMYK:
					addEntry(Names.COLORSPACE, Names.DEVICECMYK);
					break;
				default:
				case eDocumentColorSpace.RGB:
					addEntry(Names.COLORSPACE, Names.DEVICERGB);
					break;
			}
			if (_background != null) {
				appendArray(Names.BACKGROUND, _background);
			}
			if (_bBox != null) {
				appendArray(Names.BBOX, _bBox);
			}
			// AntiAlias is written only when true, because false is left implicit.
			if (_antiAlia) {
				addEntry(Names.ANTIALIAS, PrimitiveBoolean.True);
			}
			addEntries(rc);
			base.writeAsPDF(rc);
		}

		/// <summary>
		/// A count of zero or less falls back to 1 for each of the three keys. For example,
		/// _bitsPerCoordinate 0 writes 1 and 8 writes 8.
		/// </summary>
		protected void appendBitsPerValues() {
			if (_bitsPerCoordinate > 0) {
				addEntry(Names.BITS_PER_COORDINATE, new PrimitiveInteger(_bitsPerCoordinate));
			}
			else {
				addEntry(Names.BITS_PER_COORDINATE, new PrimitiveInteger(1));
			}

			if (_bitsPerComponent > 0) {
				addEntry(Names.BITS_PER_COMPONENT, new PrimitiveInteger(_bitsPerComponent));
			}
			else {
				addEntry(Names.BITS_PER_COMPONENT, new PrimitiveInteger(1));
			}

			if (_bitsPerFlag > 0) {
				addEntry(Names.BITS_PER_FLAG, new PrimitiveInteger(_bitsPerFlag));
			}
			else {
				addEntry(Names.BITS_PER_FLAG, new PrimitiveInteger(1));
			}
		}
	}
}
