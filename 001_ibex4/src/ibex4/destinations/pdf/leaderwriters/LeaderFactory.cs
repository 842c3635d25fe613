/*
 * Base for leaders made of one repeated character. It lays copies of that glyph along the leader's
 * allocated inline extent and returns them as PCDATA runs. getWritableGraphics resolves the font
 * and size, then picks a starting offset from the leader-alignment scope. It then steps x by the
 * glyph width, or by the width times the subclass spacing when that spacing is not near zero, and
 * adds a run wherever the glyph fits wholly inside the allocation. makeDot copies the leader's
 * layout fields into each run. Subclasses supply the run object, the character and the spacing.
 */
using ibex4.collections;
using ibex4.color;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.constants;

namespace ibex4.destinations.pdf.leaderwriters {

	internal abstract class LeaderFactory {


		///<summary>Does any font etc set up then called makeDot to do the similar parts of both spaces and dots.</summary>
		public ExtendedList<object> getWritableGraphics(AreaStack stack, TransformationStack tstack, 
			FOLeader leader, RenderingContext rc, LogicalPage page) {


			ExtendedList<object> returnit = new ExtendedList<object>();
			// A null leader, context or page returns an empty list, and so does an unknown font
			// handle below.
			if (! (leader != null && rc != null) ||  page == null) { return returnit; }

			int font_handle = leader.getFontHandle();
			ILogicalFont logo = rc.getFont(font_handle);

			if (logo == null) { return returnit; }


			float font_size = leader.getFontSize();
			// A font size of zero falls back to 12 for measuring and for the runs.
			if (font_size == 0) {  font_size = 12; }


			int startIndent = leader.GetIndentStart();
			if (leader.traits_rtl) {
				startIndent = leader.GetIndentEnd();
			}

			FOColour colour = leader.foreground_color;
			XY start = leader.getStart();

			ibex4.properties.Property tmp_p = leader.get(Ids.ALIGNMENT_ADJUST);
			string aligment_adjust = tmp_p.getString(leader);


			// The deferment is where the glyph grid begins. For reference-area it is the negated
			// offset of the leader from the reference area's start, taken from the stored
			// adjustment when the start edge is already set and from the area stack otherwise. For
			// page it is zero, and for none it is the containing region's left content offset. Any
			// other value also leaves it at zero.
			int deferment = 0;
			string leader_alignment_scope = leader.get(Ids.LEADER_ALIGNMENT).getString(leader);
			if ("reference-area".Equals(leader_alignment_scope)) {
				if (leader._containingReferenceAreaStartEdgeIsSet) {

					deferment = -leader._amountOfDeferrementAdjustmentX;

				} else {

					deferment = -leader.getCumulativeOffsetFromReferenceAreaH(stack);


				}

			} else if ("page".Equals(leader_alignment_scope)) {

				deferment = 0;

			} else if ("none".Equals(leader_alignment_scope)) {

				ObjectWithAttributes containing_region = leader.getContainingRegion();
				if (containing_region != null) {
					deferment = containing_region.content_offset_left_edge;
				}

			}

			char dot = this.getCharacter(rc);
			int dot_width = logo.getWidthOf(dot, 0, font_size);

			// With a zero glyph width x would never advance, so nothing is produced.
			if (dot_width == 0) {   return returnit;    }

			ObjectWithAttributes pa = leader.getParent();

			// x starts one glyph width past the deferment, so the first slot on the grid is never
			// filled.
			int x = deferment + dot_width;
			float leader_spacing = this.getSpacing(rc);

			while (true) {

				// A glyph is kept only when it lies fully inside the allocation. Example: with
				// left edge 1000, width 5000 and glyph width 1000, glyphs sit at x = 1000, 2000,
				// 3000 and 4000. At x = 5000 the test 6000 < 6000 fails.
				if (x >= leader.allocation_offset_left_edge && x + dot_width <  leader.allocation_offset_left_edge + leader.allocation_ipd ) {

					PCDATA temp = makeDot(rc, leader, font_size, page, font_handle, dot_width);

					// This needs to be done too as some alignments like right and center call getWritableGraphics
					// repeatedly (first to measure, then to show where they are to be put). This does not account for that.

					temp.allocation_offset_left_edge = x;
					returnit.push_back(temp);

				}

				// You are at the end of the block of dots. 
				if (! (x + dot_width + 0 < leader.allocation_offset_left_edge + leader.allocation_ipd)) {
					break;
				}

				// A spacing whose magnitude is under 0.001 means plain glyph-width steps.
				// Otherwise the step is the width times the spacing, truncated to an int; for
				// example, 600 × 1.5 gives 900.
				if (System.Math.Abs(leader_spacing) < 0.001) {
					x += (int)(float)dot_width;

				} else {
					x += (int)(dot_width * leader_spacing);

				}

			}

			return returnit;
		}


		/// <summary>
		/// Builds one glyph run. The subclass makes the object, then the leader's z-order, vertical
		/// metrics, precedence and space fields are copied onto it. The parent and attributes come
		/// from the leader, and the character with its bidi type and the font handle are set before
		/// the width is calculated.
		/// </summary>
		public virtual PCDATA makeDot(RenderingContext rc, FOLeader leader, float font_size, LogicalPage page, int font_handle, int dot_width) {

			ibex4.bidi.BidiTypeResolver  bidi = rc.getBidiTypeResolver();
			PCDATA temp = makeDotImpl(rc, font_size, page);
			temp.z_index = leader.z_index;
			temp.ascender = leader.ascender;
			temp.baseline_shift = leader.baseline_shift;
			temp.descender = leader.descender;
			temp.half_leading = leader.half_leading;
			temp.inline_precedence_left = leader.inline_precedence_left;
			temp.textarea_precedence_right = leader.textarea_precedence_right;
			temp.inline_raw_space_start = leader.inline_raw_space_start;
			temp.inline_raw_space_end = leader.inline_raw_space_end;
			temp.space_before = leader.space_before;
			temp.inline_retain_space_start = leader.inline_retain_space_start;
			temp.inline_retain_space_end = leader.inline_retain_space_end;

			temp.setParent(leader.getParent());
			// Allocated and content width both start as the measured glyph width, before
			// calculateWidth runs.
			temp.allocation_ipd = temp.content_ipd = dot_width;

			temp.appendAttributesFrom(leader);
			char character = getCharacter(rc);

			temp.appendCharacter(character, bidi.getType(character));

			temp.setFontHandle(font_handle);

			temp.calculateWidth(rc, null);

			return temp;
		}

		///<summary>This allows subclasses to specialize what is made as a dot,a dot or a space.</summary>
		public abstract PCDATA makeDotImpl(RenderingContext rc, float font_size, LogicalPage page);

		/// <summary>
		/// The character each slot holds; both shown subclasses read it from the context settings.
		/// </summary>
		public abstract char getCharacter(RenderingContext rc);

		/// <summary>
		/// Multiplier for the step between glyphs; a magnitude under 0.001 means one glyph width
		/// per step.
		/// </summary>
		public abstract float getSpacing(RenderingContext rc);

	}

}
