using System;

using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.stackers
{
	/// <summary>
	/// line-stacking-strategy="max-height" (XSL-FO 1.1 §7.16.6, the initial value): the line is
	/// as tall as the larger of the nominal-requested-line-rectangle (the block's line-height)
	/// and the maximum rectangle of its inline areas, that is the tallest content with the
	/// block's half-leading above and below it.
	/// </summary>
	internal class LineStackerMaxHeight : AbstractLineStacker
	{
		public LineStackerMaxHeight(RenderingContext rc) : base(rc)
		{
		}

		public override void stackImpl(FOBlock block, FOLine line)
		{
			// positions the words about the dominant baseline, which sits one
			// half-leading plus the tallest ascent below the top of the line
			int content_height = getMaxBox(m_rc, block, line);

			int height = Math.Max(m_line_height, content_height + 2 * m_half_leading);
			if (height < 0)
				height = 0;

			line.allocation_block_progression_dimension = height;
			line.content_block_progression_dimension = height;
		}
	}
}
