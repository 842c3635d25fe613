using System;

using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.stackers
{
	/// <summary>
	/// line-stacking-strategy="line-height" (XSL-FO 1.1 §7.16.6 and §4.5): the line encloses the
	/// per-inline-height-rectangle of each of its inline areas (a text area with its own
	/// line-height, that is its own half-leading above and below; other areas by their
	/// allocation rectangle) and the strut, the block's nominal-requested-line-rectangle.
	/// </summary>
	internal class LineStackerLineHeight : AbstractLineStacker
	{
		private const short LINE_HEIGHT = 106;
		private const short LINE_HEIGHT_OPTIMUM = 287;

		public LineStackerLineHeight(RenderingContext rc) : base(rc)
		{
		}

		public override void stackImpl(FOBlock block, FOLine line)
		{
			getMaxBox(m_rc, block, line);

			// the strut: the block's line-height, placed about the dominant baseline
			int baseline = line.baseline_dominant_relative_to_line;
			int top = baseline - m_block_ascender - m_half_leading;
			int bottom = top + m_line_height;

			foreach (object o in line)
			{
				InlineLevelNode word = o as InlineLevelNode;
				if (word == null)
					continue;

				int word_top = word.allocation_offset_top_edge;
				int word_bottom = word_top + word.above_baseline + word.below_baseline;

				if (word.getHeightSource() == HeightSource.FontSize)
				{
					int half_leading = getHalfLeading(word);
					word_top -= half_leading;
					word_bottom += half_leading;
				}

				top = Math.Min(top, word_top);
				bottom = Math.Max(bottom, word_bottom);
			}

			// the line starts at the top of the highest rectangle: move the baselines and words with it
			int shift = -top;
			if (shift != 0)
			{
				line.baseline_dominant_relative_to_line += shift;
				line.baseline_before_edge += shift;
				line.baseline_text_before_edge += shift;
				line.baseline_after_edge += shift;
				line.baseline_text_after_edge += shift;
				line.baseline_middle += shift;
				foreach (object o in line)
				{
					InlineLevelNode word = o as InlineLevelNode;
					if (word != null)
						word.allocation_offset_top_edge += shift;
				}
			}

			int height = Math.Max(bottom - top, 0);
			line.allocation_block_progression_dimension = height;
			line.content_block_progression_dimension = height;
		}

		/// <summary>
		/// Half the difference between the text area's own line-height and the height of its
		/// font (ascender plus descender); the block's half-leading if its line-height is unknown.
		/// </summary>
		private int getHalfLeading(InlineLevelNode word)
		{
			Property p = word.get(LINE_HEIGHT);
			LineHeightProperty line_height = p as LineHeightProperty;
			if (line_height == null)
				return m_half_leading;

			Property optimum = line_height.get(LINE_HEIGHT_OPTIMUM);
			if (optimum == null)
				return m_half_leading;

			int leading = optimum.getMps(word) - (word.ascender + word.descender);
			if (leading < 0 && m_rc.Settings.DisableNegativeLeading)
				leading = 0;

			return leading / 2;
		}
	}
}
