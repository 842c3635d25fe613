using System;

using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.stackers
{
	/// <summary>
	/// line-stacking-strategy="font-height" (XSL-FO 1.1 §7.16.6): every line is exactly as tall
	/// as the nominal-requested-line-rectangle, the block's line-height, whatever its content;
	/// taller inline content overlaps the neighbouring lines.
	/// </summary>
	internal class LineStackerFontHeight : AbstractLineStacker
	{
		public LineStackerFontHeight(RenderingContext rc) : base(rc)
		{
		}

		public override void stackImpl(FOBlock block, FOLine line)
		{
			// positions the words about the dominant baseline; the height does not depend on them
			getMaxBox(m_rc, block, line);

			int height = Math.Max(m_line_height, 0);

			line.allocation_block_progression_dimension = height;
			line.content_block_progression_dimension = height;
		}
	}
}
