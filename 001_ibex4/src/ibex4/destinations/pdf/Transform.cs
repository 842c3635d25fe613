using ibex4.constants;
using ibex4.utils;
using ibex4.renderer;
using ibex4.regions;
using ibex4.logical;

using System;
using System.Drawing.Drawing2D;

namespace ibex4.destinations.pdf
{
	/// <summary>
	/// We want to want to do transformations while rendering to PDF. We won't sensibly do this in a tree
	/// because we won't be able to easily walk the tree and perform operations on parent recursively. So...
	/// we dump this object onto a stack.
	/// 
	/// The Windows Printing API has this (double twip = 1440 per inch):
	/// 
	/// typedef struct _XFORM {  
	///		FLOAT eM11;  
	///		FLOAT eM12;  
	///		FLOAT eM21;  
	///		FLOAT eM22;  
	///		FLOAT eDx;  
	///		FLOAT eDy;
	/// } XFORM;
	/// 
	/// It's 
	/// [ eM11, eM12, 0 ]
	/// [ eM21, eM22, 0 ]
	/// [ eDx,  eDy,  1 ] - this is the bit that makes it matrix multiplication.
	/// where eDx, eDy ARE IN DOUBLE TWIP! (Aha!)
	/// 
	/// eM11 = cos(angle), etc. cos(270) = 1.4629804854821902E-16
	/// eM21 = -sin(angle)
	/// WE CAN'T USE THIS!
    /// </summary>
	internal class Transform
	{
        /// <summary>
        /// A point maps as x' = x*m11 + y*m21 + dx and y' = x*m12 + y*m22 + dy, the row-vector form
        /// used by transformPoint.
        /// </summary>
        public float m11, m12, m21, m22, dx, dy;
        public ObjectWithAttributes transformed_object;

        // If eM12 and eM21 are 0, then you've got one of these in general!
        public Transform(float m11, float m12,
                            float m21, float m22,
                            float dx, float dy,
                            ObjectWithAttributes transformee)
        {
            this.m11 = m11;
            this.m12 = m12;
            this.m21 = m21;
            this.m22 = m22;
            this.dx = dx;
            this.dy = dy;
            this.transformed_object = transformee;
        }

        /// <summary>
        /// This overload leaves transformed_object null, and so does every constructor except the
        /// first.
        /// </summary>
        public Transform(float m11, float m12,
                            float m21, float m22,
                            float dx, float dy)
        {
            this.m11 = m11;
            this.m12 = m12;
            this.m21 = m21;
            this.m22 = m22;
            this.dx = dx;
            this.dy = dy;
        }

        public Transform(Transform other)
        {
            this.m11 = other.m11;
            this.m12 = other.m12;
            this.m21 = other.m21;
            this.m22 = other.m22;
            this.dx = other.dx;
            this.dy = other.dy;
        }

        /// <summary>
        /// Matrix.Elements comes in the same order as the fields (m11, m12, m21, m22, dx, dy), so
        /// it copies one-to-one.
        /// </summary>
        public Transform(Matrix other)
        {
            this.m11 = other.Elements[0];
            this.m12 = other.Elements[1];
            this.m21 = other.Elements[2];
            this.m22 = other.Elements[3];
            this.dx = other.Elements[4];
            this.dy = other.Elements[5];
        }

        /// <summary>
        /// At 90 degrees m12 = 1 and m21 = -1, but m11 and m22 hold a float residue near 6E-17
        /// rather than 0. fixupExponents clears such residues.
        /// </summary>
        public Transform(int x, int y, float rotation_counter_clockwise_degrees)
        {
            double ang = degreeToRadian(rotation_counter_clockwise_degrees);
            float cosang = (float)Math.Cos(ang);
            float sinang = (float)Math.Sin(ang);
            this.m11 = cosang;
            this.m12 = sinang;
            this.m21 = -sinang;
            this.m22 = cosang;
            this.dx = x;
            this.dy = y;
        }

        public static double degreeToRadian(double degree)
        {
            return (Math.PI / 180) * degree;
        }

        public static double radiansToDegrees(double rads)
        {
            return rads * (180.0 / Math.PI);
        }
        
		/// <summary>
		/// Computes N = O * M, with the argument on the left. In row-vector form the argument is
		/// applied to a point first, then the existing transform. Swapping the order changes the
		/// result whenever rotations are involved.
		/// </summary>
		public void multiply(float om11, float om12, float om21, float om22, float omdx, float omdy)
        {
			//Aha, we want it to be left multiplied, because we are adding the
			//transformations on from the outside working inwards...
			//if we were right multiplied, then we would get all the rotations
			//clustered on the inside of the document...
			// [ m11 m12 ] [ om11 om12 ]
			// [ m21 m22 ] [ om21 om22 ]
			float n11 = om11 * m11 + om12 * m21;
			float n12 = om11 * m12 + om12 * m22;
			float n21 = om21 * m11 + om22 * m21;
			float n22 = om21 * m12 + om22 * m22;
			// The argument's translation passes through this matrix's linear part before this
			// matrix's own translation is added.
			float ndx = omdx * m11 + omdy * m21 + dx;
			float ndy = omdx * m12 + omdy * m22 + dy;
			m11 = n11;
			m12 = n12;
			m21 = n21;
			m22 = n22;
			dx = ndx;
			dy = ndy;
        }

        public void multiply(Transform other)
        {
            multiply(other.m11, other.m12, other.m21, other.m22, other.dx, other.dy);
        }

        /// <summary>
        /// The rotation and translation given here are applied to points before everything already
        /// accumulated.
        /// </summary>
        public void multiply(int x, int y, float rotation_counter_clockwise_degrees)
        {
            double ang = degreeToRadian(rotation_counter_clockwise_degrees);
            float cosang = (float)Math.Cos(ang);
            float sinang = (float)Math.Sin(ang);
            multiply(cosang, sinang, -sinang, cosang, (float)x, (float)y);
        }
        

		/// <summary>
		/// A null point is ignored. Results are cast to int, which truncates toward zero: 2.9
		/// becomes 2 and -2.9 becomes -2.
		/// </summary>
		public void transformPoint( XY point)
		{
			if (point == null)
				return;

			float x = point.ax;
			float y = point.ay;

			point.ax = (int)(x * m11 + y * m21 + dx);
			point.ay = (int)(x * m12 + y * m22 + dy);

		}

		public void fixupExponents()
		{
			// Remember it could be -ve...
			float eps = 1E-11f;
			// The absolute value is compared, so tiny negative residues are cleared as well.
			// Translations are included in the check.
			if (Math.Abs(m11) < eps) m11 = 0;
			if (Math.Abs(m12) < eps) m12 = 0;
			if (Math.Abs(m21) < eps) m21 = 0;
			if (Math.Abs(m22) < eps) m22 = 0;
			if (Math.Abs(dx) < eps) dx = 0;
			if (Math.Abs(dy) < eps) dy = 0;
		}
	}
}
