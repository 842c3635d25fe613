/*
 * Describes a function-based shading, type 1. It is built from a background, bounding box,
 * anti-alias flag, domain, matrix and function. addEntries writes the type and the domain, then
 * Matrix only when a matrix was given, and then the function.
 */
using ibex4.formattingobjects;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.shading {

	//NOT REQUIRED BY PDF SO FAR
	internal class FunctionBasedShadingPattern : AbstractShadingPattern {

		/// <summary>
		/// Kept in its own field; a null value means no Matrix entry is written.
		/// </summary>
		ExtendedList<object> _transformationMatrix;

		public FunctionBasedShadingPattern(ExtendedList<object> background, ExtendedList<object> bbox, bool antiAlia, 
			ExtendedList<object> domain, ExtendedList<object> matrix, AbstractFunction function)  {

				_background = background;
				_bBox = bbox;
				_antiAlia = antiAlia;
				_domain = domain;
				_transformationMatrix = matrix;
				_function = function;

			}


		protected override void addEntries(RenderingContext rc) {
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(ShadingTypes.FUNCTION_BASED));
			appendDomain();
			if (_transformationMatrix != null) {
				appendArray(Names.MATRIX, _transformationMatrix);
			}
			appendFunction();
		}



	}
}
