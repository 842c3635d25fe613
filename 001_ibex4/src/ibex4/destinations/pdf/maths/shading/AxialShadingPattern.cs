using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.maths.functions;

namespace ibex4.destinations.pdf.maths.shading {
	/**
		 * An axial shading pattern specifies smooth colour mixing along and axis between a 
		 * start and end point.
		 * <p/>
		 * Pattern{type=2, colourspace, coords {x0,y0,x1,y1} }</br>
		 * Domain{0,1}</br>
		 * Extend{True,True}</br>
		 * Function{Type 2 exponential interpolation}</br>
		 * <p/>
		 * x0 = x coordinate for point 0</br>
		 * x1 = x coordinate for point 1</br>
		 * y0 = y coordinate for point 0</br>
		 * y1 = y coordinate for point 1</br>
		 */
	internal class AxialShadingPattern : AbstractShadingPattern {
		protected AxialCoordinates _coords;

		public AxialShadingPattern(ExtendedList<object> background, ExtendedList<object> bbox, bool antiAlia, AxialCoordinates theCoords, ExtendedList<object> domain, AbstractFunction function, ExtendedList<object> extend) {
			_background = background;
			_bBox = bbox;
			_antiAlia = antiAlia;
			_coords = theCoords;
			_domain = domain;
			_function = function;
			_extend = extend;
		}

		protected override void addEntries(RenderingContext rc) {
			// Shading type 2 is axial. Coords are [x0 y0 x1 y1], taken from the x1,y1 start point
			// and the x2,y2 end point of the coordinates.
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(2));
			// With null coordinates no Coords entry is written.
			if (_coords != null) {
				var cds = new float[4];
				cds[0] = _coords.x1;
				cds[1] = _coords.y1;
				cds[2] = _coords.x2;
				cds[3] = _coords.y2;
				appendArray(Names.COORDS, cds);
			}
			appendDomain();
			appendExtend();
			appendFunction();
		}
	}
}
