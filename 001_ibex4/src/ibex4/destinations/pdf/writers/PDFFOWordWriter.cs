using ibex4.collections;
using ibex4.color;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Writes a word of text: it collects the word's ids and index keys, turns the
	/// word's letters into text runs (one for each font the letters use) with the
	/// word's font size, colour, position on its line (start edge and baseline) and
	/// text decorations (underline, overline, line-through), adds the runs to the
	/// page in the line's transform, and adds the word's area to the link annotation
	/// when the word is inside an fo:basic-link.
	/// </summary>
	internal class PDFFOWordWriter : WordWithBorderWriter
	{
		public PDFFOWordWriter()
		{
		}

		public override void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
		{
			InlineLevelNode word = obj as InlineLevelNode;
			if (word == null || adapter == null)
			{
				return;
			}
			RenderingContext rc = adapter.getRC();
			if (rc == null)
			{
				return;
			}

			base.write(adapter, stack, tstack, word, add_objects, pass_type);

			Transform line_transform = tstack.peek();
			PCDATA text = word as PCDATA;
			if (text != null && getShouldWriteText(rc, word))
			{
				ExtendedList<object> runs = makeRuns(rc, stack, text);
				foreach (Run run in runs)
				{
					adapter.addObject(line_transform, run, word.z_index, add_objects);
				}
			}

			if (add_objects && word.getInsideABasicLink())
			{
				addToLinkAnnotation(rc, word, line_transform);
			}
		}

		/// <summary>
		/// false for words that only take up space (such as most word breaks, which
		/// are written only where they are decorated or in a symbol font)
		/// </summary>
		protected virtual bool getShouldWriteText(RenderingContext rc, InlineLevelNode word)
		{
			if (word is WordBase)
			{
				return ((WordBase)word).getShouldCreateTextObject(rc);
			}
			return true;
		}

		/// <summary>
		/// The runs of one word: consecutive letters in the same font make one run.
		/// Offsets are relative to the line: the start edge of each run, and the
		/// baseline below the line's top edge.
		/// </summary>
		protected ExtendedList<object> makeRuns(RenderingContext rc, AreaStack stack, PCDATA text)
		{
			ExtendedList<object> runs = new ExtendedList<object>();
			float font_size = text.getFontSize();
			int word_font_handle = text.getFontHandle();
			if (word_font_handle == 0)
			{
				word_font_handle = rc.getFallbackFontHandle();
			}

			long line_number = 0;
			FOLine line = stack != null ? stack.getLine() : null;
			if (line != null)
			{
				line_number = line.getObjectNumber();
			}

			FOColour color = text.foreground_color;
			if (color == null)
			{
				color = Run.BLACK;
			}
			string underline = getDecoration(text, Ids.TEXT_DECORATION_UNDERLINE);
			string overline = getDecoration(text, Ids.TEXT_DECORATION_OVERLINE);
			string line_through = getDecoration(text, Ids.TEXT_DECORATION_LINE_THROUGH);

			int baseline = text.allocation_offset_top_edge + text.ascender;
			int x = text.allocation_offset_left_edge;

			Run current = null;
			foreach (Letter letter in text)
			{
				if (letter == null || letter.suppressed)
				{
					continue;
				}
				if (letter.font_handle == 0)
				{
					letter.font_handle = word_font_handle;
				}
				if (current == null || letter.font_handle != current.fontHandle)
				{
					current = new Run(font_size, letter.font_handle, line_number);
					current.setOffsets(x, baseline);
					current.color = color;
					current.baseline_shift = text.baseline_shift;
					current.decoration_underline = underline;
					current.decoration_overline = overline;
					current.decoration_linethrough = line_through;
					current.run_allocation_bpd = text.ascender + text.descender;
					runs.push_back(current);
				}
				current.push_back(letter);
				int width = letter.getWidth();
				current.run_allocation_ipd += width;
				x += width;
			}
			return runs;
		}

		private static string getDecoration(ObjectWithAttributes o, short id)
		{
			ibex4.properties.Property p = o.get(id);
			return p == null ? null : p.getString(o);
		}

		/// <summary>
		/// Adds the word's rectangle (its allocation width, from the top of its
		/// ascender to the bottom of its descender) in the line's transform to the
		/// annotation of the link the word is in.
		/// </summary>
		private void addToLinkAnnotation(RenderingContext rc, InlineLevelNode word, Transform line_transform)
		{
			Annotation annotation = getOrCreateAnnotation(rc, word);
			if (annotation == null)
			{
				return;
			}
			int height = word.ascender + word.descender;
			if (height <= 0)
			{
				height = (int)(word.getFontSize() * 1000f);
			}
			PlacementRecord record = new PlacementRecord(
				word.allocation_offset_left_edge,
				word.allocation_offset_top_edge,
				word.getFontSize(),
				word.allocation_ipd,
				height,
				line_transform);
			annotation.addPlacementRecord(record);
		}
	}
}
