using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.maths.functions;

namespace ibex4.destinations.pdf.maths.shading {
	/**
	 * A radial line shading pattern specifies smooth colour mixing centred around a point
	 * for a given radius.
	 * <p/>
	 * Pattern{type=2, colourspace, coords {x0,y0,r0,x1,y1,r1} }</br>
	 * Domain{0,1}</br>
	 * Extend{True,True}</br>
	 * Function{Type 2 exponential interpolation}</br>
	 * <p/>
	 * x0 = x coordinate for point 0</br>
	 * x1 = x coordinate for point 1</br>
	 * y0 = y coordinate for point 0</br>
	 * y1 = y coordinate for point 1</br>
	 */
	internal class RadialShadingPattern : AbstractShadingPattern {
		protected RadialCoordinates _coords = null;

		public RadialShadingPattern(ExtendedList<object> background, ExtendedList<object> bbox, bool antiAlia, RadialCoordinates theCoords, ExtendedList<object> domain, AbstractFunction function, ExtendedList<object> extend) {
			_background = background;
			_bBox = bbox;
			_antiAlia = antiAlia;
			_coords = theCoords;
			_domain = domain;
			_function = function;
			_extend = extend;
		}

		protected override void addEntries(RenderingContext rc) {
			// Shading type 3 is radial. Coords are [x0 y0 r0 x1 y1 r1], describing a start circle
			// and an end circle.
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(3));
			if (_coords != null) {
				var cds = new float[6];
				cds[0] = _coords.fx;
				cds[1] = _coords.fy;
				// The start circle is the focal point with radius 0. For example, focus (50,50)
				// and centre (60,50) with radius 40 give [50 50 0 60 50 40].
				cds[2] = 0f;
				cds[3] = _coords.cx;
				cds[4] = _coords.cy;
				cds[5] = _coords.cr;
				appendArray(Names.COORDS, cds);
			}
			appendDomain();
			appendExtend();
			appendFunction();
		}
	}
}
