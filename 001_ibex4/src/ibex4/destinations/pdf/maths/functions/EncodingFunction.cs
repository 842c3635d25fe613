/*
 * Base for PDF functions that write an Encode array. appendEncode writes the stored list when
 * there is one. Otherwise it writes a 0 1 pair for each entry in _functions, so two functions give
 * [0 1 0 1].
 */
using ibex4.formattingobjects;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.functions {

	internal abstract class EncodingFunction : AbstractFunction {

		protected ExtendedList<object> _encode;
		protected ExtendedList<object> _functions;


		protected void appendEncode(){
			if (_encode != null) {
				appendArray(Names.ENCODE, _encode);
			} else {
				// create one of the right size.
				int num = _functions.size();
				float[] defaults = new float[num * 2];
				int j = 0;
				for (int i = 0; i < num; i++) {
					defaults[j++] = 0;
					defaults[j++] = 1;
				}
				appendArray(Names.ENCODE, defaults);
			}
		}


	}



}
