/*
 * Describes a free-form Gouraud triangle mesh shading, type 4. It is built from a background,
 * bounding box, anti-alias flag, bit widths for coordinates, components and flags, a decode array
 * and a function. addEntries writes the shading type, the bits-per values, Decode only when it is
 * not null, and then the function.
 */
using ibex4.formattingobjects;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.shading {

	//NOT REQUIRED BY PDF SO FAR
	internal class FreeFormGouraudShadingPattern : AbstractShadingPattern {

		public FreeFormGouraudShadingPattern(ExtendedList<object> background, ExtendedList<object> bbox, 
			bool antiAlia, int bitsPerCoordinate, int bitsPerComponent, int bitsPerFla, 
			ExtendedList<object> decode, AbstractFunction function)  {

			_background = background;
			_bBox = bbox;
			_antiAlia = antiAlia;
			_bitsPerCoordinate = bitsPerCoordinate;
			_bitsPerComponent = bitsPerComponent;
			_bitsPerFlag = bitsPerFla;
			_decode = decode;
			_function = function;
		}


		protected override void addEntries(RenderingContext rc) {
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(ShadingTypes.FREE_FORM_GOURAUD_SHADED_TRIANGLE_MESHES));
			appendBitsPerValues();
			if (_decode != null) {
				appendArray(Names.DECODE, _decode);
			}
			appendFunction();
		}



	}
}
