/*
 * Pairs an integer font handle with a float font size.
 */
using System;

namespace ibex4.svg
{
	internal struct SvgFontData
	{
		public Int32 font_handle;
		public float font_size_pts;
	}
}
