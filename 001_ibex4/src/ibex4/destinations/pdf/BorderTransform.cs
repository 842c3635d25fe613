/*
 * Adds no behaviour to Transform: the constructor passes its six floats and target object to the
 * base.
 */
using ibex4.logical;

namespace ibex4.destinations.pdf {

	internal class BorderTransform: Transform {

		public BorderTransform(float a, float b, float c, float d,
			float e, float f, ObjectWithAttributes transformee) : 
		base(a,b,c,d,e, f, transformee) {
		}


	}

}
