using System;

namespace ibex4.svg.paths
{
	/// <summary>
	/// Walks an Arc2D as path segments: a move to the start point, then one cubic Bézier for each quarter (or less)
	/// of the arc, then for chord and pie arcs the closing lines. Angles count as the arc gives them, negated, so a
	/// positive angle turns from the x axis towards negative y.
	/// </summary>
	internal class ArcIterator
	{
		public const int SEG_MOVETO = 0;
		public const int SEG_LINETO = 1;
		public const int SEG_CUBICTO = 3;
		public const int SEG_CLOSE = 4;

		private double _x;
		private double _y;
		private double _w;
		private double _h;
		private double _angStRad;
		private double _increment;
		private double _cv;
		private int _index;
		private int _arcSegs;
		private int _lineSegs;

		public ArcIterator(Arc2D a)
		{
			_w = a.width / 2.0;
			_h = a.height / 2.0;
			_x = a.x + _w;
			_y = a.y + _h;
			_angStRad = -Math2.toRadians(a.angleStart);
			double ext = -a.angleExtent;
			if (ext >= 360.0 || ext <= -360.0)
			{
				_arcSegs = 4;
				_increment = Math.PI / 2;
				_cv = 0.5522847498307933; // btan(PI/2)
				if (ext < 0)
				{
					_increment = -_increment;
					_cv = -_cv;
				}
			}
			else
			{
				_arcSegs = (int)Math.Ceiling(Math.Abs(ext) / 90.0);
				_increment = _arcSegs == 0 ? 0 : Math2.toRadians(ext / _arcSegs);
				_cv = btan(_increment);
				if (_cv == 0)
				{
					_arcSegs = 0;
				}
			}
			switch (a.type)
			{
				case arc_types.chord:
					_lineSegs = 1;
					break;
				case arc_types.pie:
					_lineSegs = 2;
					break;
				default:
					_lineSegs = 0;
					break;
			}
			if (_w < 0 || _h < 0)
			{
				_arcSegs = -1;
				_lineSegs = -1;
			}
		}

		/// <summary>
		/// length of the control vector of a Bézier that approximates an arc of <paramref name="increment"/> radians on the unit circle
		/// </summary>
		private static double btan(double increment)
		{
			increment /= 2.0;
			return 4.0 / 3.0 * Math.Sin(increment) / (1.0 + Math.Cos(increment));
		}

		public bool isDone()
		{
			return _index > _arcSegs + _lineSegs;
		}

		public void next()
		{
			_index++;
		}

		/// <summary>
		/// Puts the points of the current segment into coords (1 point for move/line, 3 for a cubic) and returns its kind.
		/// </summary>
		public int currentSegment(float[] coords)
		{
			double angle = _angStRad;
			if (_index == 0)
			{
				coords[0] = (float)(_x + Math.Cos(angle) * _w);
				coords[1] = (float)(_y + Math.Sin(angle) * _h);
				return SEG_MOVETO;
			}
			if (_index > _arcSegs)
			{
				if (_index == _arcSegs + _lineSegs)
				{
					return SEG_CLOSE;
				}
				coords[0] = (float)_x;
				coords[1] = (float)_y;
				return SEG_LINETO;
			}
			angle += _increment * (_index - 1);
			double relx = Math.Cos(angle);
			double rely = Math.Sin(angle);
			coords[0] = (float)(_x + (relx - _cv * rely) * _w);
			coords[1] = (float)(_y + (rely + _cv * relx) * _h);
			angle += _increment;
			relx = Math.Cos(angle);
			rely = Math.Sin(angle);
			coords[2] = (float)(_x + (relx + _cv * rely) * _w);
			coords[3] = (float)(_y + (rely - _cv * relx) * _h);
			coords[4] = (float)(_x + relx * _w);
			coords[5] = (float)(_y + rely * _h);
			return SEG_CUBICTO;
		}
	}
}
