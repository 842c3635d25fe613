/*
 * Describes a PDF tiling pattern, pattern type 1. The constructor stores the paint and tiling
 * types, bounding box, horizontal and vertical steps, matrix, XUID list and the cell's data
 * stream. addChildEntries writes the pattern type, paint type and tiling type, then BBox, XStep,
 * YStep, Matrix and XUID. Any of the three lists that is null is left out.
 */
using System.Text;
using ibex4.formattingobjects;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.destinations.pdf.maths.patterns;

namespace ibex4.destinations.pdf.maths.patterns {

	///<summary>Not supported by PDF. [Table 7.20 Additional entries in a pattern stream dictionary ]</summary> 
	internal class TilingPattern : ComplexPattern{

		public TilingPattern(int paintType, int tilingType, ExtendedList<object> bbox, double xstep, double ystep, 
			ExtendedList<object> matrix, ExtendedList<object> xuid, StringBuilder patternDataStream) {

				// _patternType is set to 1 here, matching the literal that addChildEntries writes.
				_patternType = 1;
				_paintType = paintType;
				_tilingType = tilingType;
				_bbox = bbox;
				_xStep = xstep;
				_yStep = ystep;
				_matrix = matrix;
				_xUID = xuid;
				_patternDataStream = patternDataStream;

			}


		// type is always 1
		protected override void addChildEntries(RenderingContext rc) {
			addEntry(Names.PATTERN_TYPE, new PrimitiveInteger(1));
			addEntry(Names.PAINT_TYPE, new PrimitiveInteger(_paintType));
			addEntry(Names.TILING_TYPE, new PrimitiveInteger(_tilingType));
			if (_bbox != null)
				appendArray(Names.BBOX, _bbox);
			// The steps are stored as doubles and written as float primitives.
			addEntry(Names.XSTEP, new PrimitiveFloat(_xStep));
			addEntry(Names.YSTEP, new PrimitiveFloat(_yStep));
			if (_matrix != null)
				appendArray(Names.MATRIX, _matrix);
			if (_xUID != null)
				appendArray(Names.XUID, _xUID);
		}

	}

}
