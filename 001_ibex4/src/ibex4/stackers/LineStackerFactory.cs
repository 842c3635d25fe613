using System;

using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.stackers
{
	/// <summary>
	/// Picks the line stacker for a line from the line-stacking-strategy property of its block
	/// (max-height, the initial value, font-height or line-height).
	/// </summary>
	internal static class LineStackerFactory
	{
		public static AbstractLineStacker make(RenderingContext rc, FOLine line)
		{
			string strategy = null;
			ObjectWithAttributes owner = line.getParent();
			if (owner == null)
				owner = line;

			if (owner.get(Ids.LINE_STACKING_STRATEGY) != null)
				strategy = owner.get(Ids.LINE_STACKING_STRATEGY).getString(owner);

			if ("font-height".Equals(strategy))
				return rc.getLineStackerFontHeight();

			if ("line-height".Equals(strategy))
				return rc.getLineStackerLineHeight();

			return rc.getLineStackerMaxHeight();
		}
	}
}
