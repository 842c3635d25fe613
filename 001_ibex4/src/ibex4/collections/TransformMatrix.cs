/*
 * Holds a 2D affine transform as the six values of the matrix [a b 0; c d 0; e f 1] and composes
 * another transform into it in place.
 */
namespace ibex4.collections {
	class TransformMatrix {
		public float a;
		public float b;
		public float c;
		public float d;
		public float e;
		public float f;

		public TransformMatrix() {
		}

		public TransformMatrix(float fa, float fb, float fc, float fd, float fe, float ff) {
			a = fa;
			b = fb;
			c = fc;
			d = fd;
			e = fe;
			f = ff;
		}

		/// <param name="other">will not be changed during the operation</param>
		public void multiplyInPlace(TransformMatrix other) {
			// Computes other × this, so a translation other (e = 5) applied to an identity this
			// gives e = 5; every result reads the old values, which is why the temporaries come
			// before the assignments.
			float ra = other.a * a + other.b * c;
			float rb = other.a * b + other.b * d;
			float rc = other.c * a + other.d * c;
			float rd = other.c * b + other.d * d;
			float re = other.e * a + other.f * c + e;
			float rf = other.e * b + other.f * d + f;
			a = ra;
			b = rb;
			c = rc;
			d = rd;
			e = re;
			f = rf;
		}
	}
}
