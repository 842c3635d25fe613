/*
 * Control points for a cubic quarter-curve between two points that differ in x and in y. Two forms
 * exist: an integer form on XY and a float form on SvgPoint used for rect corners. Both swap the
 * ends when not clockwise, place the control points using the usual circle-approximation factor,
 * and then assign them so that control1 follows the curve's start.
 */
using ibex4.logical;
using System;
using ibex4.svg;

namespace ibex4.utils.curves
{
    internal class Bezier
    {
        private Bezier()
        {
        }

        /// <summary>
        /// The integer form works in doubles, then truncates each coordinate with (int); for
        /// example 95.52 becomes 95.
        /// </summary>
        public static BezierResult calculateControlPoints(bool clockwise, XY start, XY end, int radius)
        {
            BezierResult result = new BezierResult();

            double control1_x;
            double control1_y;

            double control2_x;
            double control2_y;

			double start_x = start.ax;
			double start_y = start.ay;
			double end_x = end.ax;
			double end_y = end.ay;

			// Swapping lets the same math run for both directions; the outputs are swapped back
			// below.
			if (!clockwise)
			{
				start_x = end.ax;
				start_y = end.ay;
				end_x = start.ax;
				end_y = start.ay;
			}

            // The corner of the box spanned by the two points: start's x and end's y.
            double k1_x = start_x;
            double k1_y = end_y;

            double radius2 = radius;
            double twoDivsqrt2 = Math.Sqrt(2);

            // twoDivsqrt2 holds the square root of 2, so x_calc is about -0.4477 times radius,
            // that is radius minus 0.5523 times radius.
            double x_calc = (radius2 * (4 * twoDivsqrt2 - 7) / 3);

            control2_x = x_calc + start_x;
            double highest_x = Math.Max(start_x, end_x);
            double lowest_x = Math.Min(start_x, end_x);
            // The offset is tried one way and flipped if it falls outside the span, so it lands
            // between the ends.
            if (!(lowest_x <= control2_x && control2_x <= highest_x)) { control2_x = start_x - x_calc; }

            // About 0.5523 times radius, the circle-approximation factor.
            double y_calc = (4 * radius2 * (twoDivsqrt2 - 1) / 3);
            control1_y = y_calc + start_y;
            double highest_y = Math.Max(start_y, end_y);
            double lowest_y = Math.Min(start_y, end_y);
            if (!(lowest_y <= control1_y && control1_y <= highest_y)) { control1_y = start_y - y_calc; }

            result.control1 = new XY();
            result.control2 = new XY();
            // When clockwise, control1 sits on start's vertical and control2 on end's horizontal;
            // otherwise the roles swap.
            if (clockwise)
            {
                result.control1.ax = (int)k1_x;
                result.control1.ay = (int)control1_y;

                result.control2.ax = (int)control2_x;
                result.control2.ay = (int)k1_y;
            }
            else
            {
                result.control2.ax = (int)k1_x;
                result.control2.ay = (int)control1_y;

                result.control1.ax = (int)control2_x;
                result.control1.ay = (int)k1_y;
            }

            return result;
        }

        /// <summary>
        /// Float form. With start (90,0), end (100,10), radius 10 and clockwise false: the ends
        /// swap and the corner is (100,0). control2_x is 95.52 and stays in range. control1_y is
        /// 15.52, out of range, so it becomes 4.48. The result is control1 (95.52,0) and control2
        /// (100,4.48).
        /// </summary>
        public static BezierResultF calculateControlPoints(bool clockwise, SvgPoint start, SvgPoint end, float radius)
        {
            BezierResultF result = new BezierResultF();

            float control1_x;
            float control1_y;

            float control2_x;
            float control2_y;

			float start_x = start.x;
			float start_y = start.y;
			float end_x = end.x;
			float end_y = end.y;

			if (!clockwise)
			{
				start_x = end.x;
				start_y = end.y;
				end_x = start.x;
				end_y = start.y;
			}

            float k1_x = start_x;
            float k1_y = end_y;

            float radius2 = radius;
            double twoDivsqrt2 = Math.Sqrt(2);

            float x_calc = (float)(radius2 * (4 * twoDivsqrt2 - 7)) / 3;

            control2_x = x_calc + start_x;
            float highest_x = Math.Max(start_x, end_x);
            float lowest_x = Math.Min(start_x, end_x);
            if (!(lowest_x <= control2_x && control2_x <= highest_x)) { control2_x = -x_calc + start_x; }

            float y_calc = (float)(4 * radius2 * (twoDivsqrt2 - 1)) / 3;
            control1_y = y_calc + start_y;
            float highest_y = Math.Max(start_y, end_y);
            float lowest_y = Math.Min(start_y, end_y);
            if (!(lowest_y <= control1_y && control1_y <= highest_y)) { control1_y = -y_calc + start_y; }

            result.control1 = new SvgPoint();
            result.control2 = new SvgPoint();
            if (clockwise)
            {
                result.control1.x = k1_x;
                result.control1.y = control1_y;

                result.control2.x = control2_x;
                result.control2.y = k1_y;
            }
            else
            {
                result.control2.x = k1_x;
                result.control2.y = control1_y;

                result.control1.x = control2_x;
                result.control1.y = k1_y;
            }

            return result;
        }
    }
}
