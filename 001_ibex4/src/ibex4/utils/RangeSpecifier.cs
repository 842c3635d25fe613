/*
 * A minimum, optimum and maximum held as ints. set and add change all three values without
 * reordering them. normalise raises the optimum and maximum as needed to restore minimum <=
 * optimum <= maximum. subtract lowers only the optimum and never takes it below zero.
 */
using System;

namespace ibex4.utils
{
  /// <summary>
  /// A RangeSpecifier is described by three values where
  /// minimum &lt;= optimum &lt;= maximum
  /// </summary>
  internal class RangeSpecifier
  {
    #region member access

    public int getMinimum() { return _minimum; }
    public int getMaximum() { return _maximum; }
    public int getOptimum() { return _optimum; }

    #endregion

    #region mutation methods

    public void set(int min, int opt, int max)
    {
      _minimum = min;
      _optimum = opt;
      _maximum = max;
    }
    public void set(int all)
    {
			_minimum = all;
			_optimum = all;
			_maximum = all;
		}

		/// <summary>
		/// Example: an optimum of 300 minus 500 gives 0; minimum and maximum are left as they are.
		/// </summary>
		public void subtract(int value)
    {
      _optimum -= value;
	    _optimum = Math.Max(0, _optimum);
    }

    #endregion

    /// <summary>
    /// Adds each component of rhs into this instance and returns this, so calls can be chained; rhs
    /// itself is not changed.
    /// </summary>
    public RangeSpecifier add(RangeSpecifier rhs)
    {
      this._optimum += rhs._optimum;
      this._maximum += rhs._maximum;
      this._minimum += rhs._minimum;
      return this;
    }
    /// <summary>
    /// Example: (min 5, opt 3, max 4) becomes (5, 5, 5); (min 2, opt 6, max 4) becomes (2, 6, 6).
    /// </summary>
    public void normalise()
    {
      // ensure that minimum <= optimum <= maximum

      if (_minimum > _optimum)		_optimum = _minimum;
      if (_minimum > _maximum)		_maximum = _minimum;

      if (_optimum > _maximum)		_maximum = _optimum;
    }

    #region state
    int _minimum;
    int _maximum;
    int _optimum;
    #endregion
  }
}
