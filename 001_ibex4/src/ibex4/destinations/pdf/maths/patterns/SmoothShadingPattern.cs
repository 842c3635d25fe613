using System.Text;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.maths.shading;

namespace ibex4.destinations.pdf.maths.patterns {
	/**
		 * A smooth shading pattern is a pattern for smooth composition of a background.
		 * <p/>
		 * When should should use which type of shading? - SVG should translate most of 
		 * the main stuff to smooth shading where possible the renderer should deal with
		 * the presence of transparency.
		 */
	internal class SmoothShadingPattern : ComplexPattern {
		/// <summary>
		/// Pattern type 2 is a shading pattern. The extgstate argument is accepted but not stored.
		/// </summary>
		public SmoothShadingPattern(AbstractShadingPattern shading, ExtendedList<object> xuid, StringBuilder extgstate, ExtendedList<object> matrix) {
			_patternType = 2;
			_shading = shading;
			_xUID = xuid;
			_matrix = matrix;
		}

		protected override void addChildEntries(RenderingContext rc) {
			addEntry(Names.PATTERN_TYPE, new PrimitiveInteger(2));
			// The shading is referenced indirectly, so it must also be written as its own numbered
			// object.
			if (_shading != null) {
				addEntry(Names.SHADING, new IndirectReference(_shading));
			}
			if (_xUID != null) {
				appendArray(Names.XUID, _xUID);
			}
			// Matrix comes from the inherited SVG transform field, not from the matrix argument.
			if (_cumulative_transform_from_svg_base != null) {
				appendArray(Names.MATRIX, _cumulative_transform_from_svg_base);
			}
		}
	}
}
