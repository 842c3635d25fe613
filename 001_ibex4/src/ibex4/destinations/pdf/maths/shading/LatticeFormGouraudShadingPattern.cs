/*
 * Describes a lattice-form Gouraud triangle mesh shading, type 5. It is built from a background,
 * bounding box, anti-alias flag, coordinate and component bit widths, a decode array, a
 * vertices-per-row count and a function. addEntries writes the type, the bits-per values, Decode
 * when one was given, the function, and VerticesPerRow last.
 */
using ibex4.formattingobjects;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.shading {

	//NOT REQUIRED BY PDF SO FAR
	internal class LatticeFormGouraudShadingPattern : AbstractShadingPattern {

		public LatticeFormGouraudShadingPattern(ExtendedList<object> background, ExtendedList<object> bbox, 
			bool antiAlia, int bitsPerCoordinate, int bitsPerComponent, ExtendedList<object> decode, int theVerticesPerRow,
			AbstractFunction function)  {

				_background = background;
				_bBox = bbox;
				_antiAlia = antiAlia;
				_bitsPerCoordinate = bitsPerCoordinate;
				_bitsPerComponent = bitsPerComponent;
				_decode = decode;
				_verticesPerRow = theVerticesPerRow;
				_function = function;

			}


		protected override void addEntries(RenderingContext rc) {
			addEntry(Names.SHADING_TYPE,  new PrimitiveInteger(ShadingTypes.LATTICE_FORM_GOURAUD_SHADED_TRIANGLE_MESHES));

			appendBitsPerValues();
			if (_decode != null) {
				appendArray(Names.DECODE, _decode);
			}
			appendFunction();

			// A vertices-per-row count of zero or less is written as 2, so the entry is always
			// present.
			if (_verticesPerRow > 0) {
				addEntry(Names.VERTICESPERROW, new PrimitiveInteger(_verticesPerRow));
			} else {
				addEntry(Names.VERTICESPERROW, new PrimitiveInteger(2));
			}

		}

	}

}
