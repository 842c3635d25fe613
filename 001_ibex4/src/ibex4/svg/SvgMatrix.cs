/*
 * Holds a 2D affine transform as six doubles a to f, mapping (x, y) to (a*x + c*y + e, b*x + d*y +
 * f). Every operation returns a new matrix and leaves the receiver unchanged, except
 * transformPoint, which rewrites the point it is given. Each builder post-multiplies the receiver
 * by its operation, so the new operation reaches points first. Chained calls therefore read like
 * an SVG transform list from left to right.
 */
using System;
using ibex4.exceptions;
using ibex4.interfaces;

namespace ibex4.svg
{
    /// <summary>
    /// Describes a 3-by-3 column-major (PDF-style)
    /// matrix used to represent the various operations of the 2-dimensional
    /// transformation matrix (CTM).
    /// </summary>
    class SvgMatrix
    {

        /// <summary>
        /// m11, m12, m21, m22 are a, b, c, d and dx, dy are e, f; the parameterless constructor
        /// gives the identity.
        /// </summary>
        private double m11, m12, m21, m22, dx, dy;

        public SvgMatrix() : this(1, 0, 0, 1, 0, 0)
        {
        }

        public SvgMatrix(double a, double b, double c, double d, double e, double f)
        {
            m11 = a;
            m12 = b;
            m21 = c;
            m22 = d;
            dx = e;
            dy = f;
        }

        public float getA()
        {
            return (float)m11;
        }
        public float getB()
        {
            return (float)m12;
        }
        public float getC()
        {
            return (float)m21;
        }
        public float getD()
        {
            return (float)m22;
        }
        public float getE()
        {
            return (float)dx;
        }
        public float getF()
        {
            return (float)dy;
        }
        /// <summary>
        /// Multiplies argument SvgMatrix with current SvgMatrix and returns the product
        /// </summary>
        public SvgMatrix Multiply(SvgMatrix secondMatrix)
        {
            SvgMatrix sm = secondMatrix;
            // Computes this * secondMatrix, so points pass through secondMatrix first. Example:
            // translate (10, 0) times scale 2 maps (1, 1) to (12, 2).
            return new SvgMatrix(m11 * sm.m11 + m21 * sm.m12,
                m12 * sm.m11 + m22 * sm.m12,
                m11 * sm.m21 + m21 * sm.m22,
                m12 * sm.m21 + m22 * sm.m22,
                m11 * sm.dx + m21 * sm.dy + dx,
                m12 * sm.dx + m22 * sm.dy + dy);
        }
        /// <summary>
        /// Creates a SvgMatrix that is the inverse of current SvgMatrix
        /// </summary>
        public SvgMatrix Inverse()
        {
            // Only an exact zero determinant is rejected. Example: (2, 0, 0, 2, 10, 0) has det 4
            // and inverts to (0.5, 0, 0, 0.5, -5, 0), taking x = 12 back to 1.
            double det = m11 * m22 - m12 * m21;

            if (det == 0)
                throw new IbexSvgException("matrix not invertible");

            double idet = 1.0 / det;
            double wx = dy * m21 - dx * m22;
            double wy = dx * m12 - dy * m11;

            return new SvgMatrix(
                m22 * idet, -m12 * idet,
                -m21 * idet, m11 * idet,
                wx * idet, wy * idet);
        }
        /// <summary>
        /// Apply translation (tx, ty) before other transformations
        ///  Creates a SvgMatrix that represents the translation specified
        /// </summary>
        public SvgMatrix translate(float x, float y)
        {
            return new SvgMatrix(m11, m12,
                m21, m22,

                m11 * x + m21 * y + dx,
                m12 * x + m22 * y + dy);
        }

        public SvgMatrix Scale(float scaleFactor)
        {
            return new SvgMatrix(
                m11 * scaleFactor,
                m12 * scaleFactor,
                m21 * scaleFactor,
                m22 * scaleFactor,
                dx, dy
            );
        }

        public SvgMatrix scaleNonUniform(float scaleFactorX, float scaleFactorY)
        {
            return new SvgMatrix(
                m11 * scaleFactorX,
                m12 * scaleFactorX,
                m21 * scaleFactorY,
                m22 * scaleFactorY,
                dx, dy
            );
        }

        public SvgMatrix rotate(float angle)
        {
            // Degrees become radians. On the identity, rotate(90) sends (1, 0) to about (0, 1),
            // since cos of 90 degrees comes out only near zero. The translation is untouched.
            double rad = angle * Math.PI / 180;
            double cos = Math.Cos(rad);
            double sin = Math.Sin(rad);
            return new SvgMatrix(
                m11 * cos + m21 * sin,
                m12 * cos + m22 * sin,
                m11 * -sin + m21 * cos,
                m12 * -sin + m22 * cos,
                dx, dy
            );
        }

        public SvgMatrix RotateFromVector(float x, float y)
        {
            // The vector's direction gives cos = x/length and sin = y/length, so (3, 4) gives 0.6
            // and 0.8; a vector with either component zero throws before any division.
            if (x == 0 || y == 0)
            {
                throw new IbexSvgException("rotate from vector x==0 or y==0");
            }
            double length = Math.Sqrt(x * x + y * y);
            double cos = x / length;
            double sin = y / length;
            return new SvgMatrix(
                m11 * cos + m21 * sin,
                m12 * cos + m22 * sin,
                m11 * -sin + m21 * cos,
                m12 * -sin + m22 * cos,
                dx, dy
            );
        }

        public SvgMatrix FlipX()
        {
            // Negating the first column mirrors x before the existing transform; FlipY negates the
            // second column for y.
            return new SvgMatrix(
                -m11,
                -m12,
                 m21,
                 m22,
                 dx, dy
            );
        }

        public SvgMatrix FlipY()
        {
            return new SvgMatrix(
                 m11,
                 m12,
                -m21,
                -m22,
                dx, dy
            );
        }

        public SvgMatrix SkewX(float angle)
        {
            // Adds tan times the first column to the second, which shears x by y; SkewY adds tan
            // times the second column to the first.
            double tan = Math2.Tan(angle * Math.PI / 180);
            return new SvgMatrix(m11, m12,
                (m11 * tan) + m21, (m12 * tan) + m22,
                dx, dy);
        }
        public SvgMatrix SkewY(float angle)
        {
            double tan = Math2.Tan(angle * Math.PI / 180);
            return new SvgMatrix(m11 + (m21 * tan), m12 + (m22 * tan),
                            m21, m22,
                            dx, dy);
        }
        public void transformPoint(SvgPoint point)
        {
            // The point object is changed in place; both coordinates are copied first, so y is
            // computed from the original x.
            float x = (float)point.x;
            float y = (float)point.y;
            point.x = (float)(x * m11 + y * m21 + dx);
            point.y = (float)(x * m12 + y * m22 + dy);
        }
    }
}
