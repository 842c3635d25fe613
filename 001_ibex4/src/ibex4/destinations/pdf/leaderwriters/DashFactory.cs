/*
 * Turns a leader into a row of fixed-length dashes drawn as absolute segments. The public entry
 * first gives the leader its parent's block-progression size when its own is zero.
 * getWritableGraphics000 then spans the leader's start to start plus its allocated inline width
 * and emits dashes at a fixed pitch at one height. The thickness comes from the leader's
 * rule-thickness property and also becomes its block-progression size. A thickness of zero or less
 * yields an empty list.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.constants;

namespace ibex4.destinations.pdf.leaderwriters {

	internal class DashFactory {

		/// <summary>
		/// Each dash starts DASH_SPACE after the previous one, which leaves a gap as long as the
		/// dash itself (8000 pitch, 4000 drawn).
		/// </summary>
		private const int DASH_LEN = 4000;
		private const int DASH_SPACE = 2 * DASH_LEN;


		private DashFactory () { }


		static public SegmentListWrapper getWritableGraphics(FOLeader word, RenderingContext rc)
		{

			SegmentListWrapper returnit = new SegmentListWrapper(rc);
			// A null leader or context returns an empty wrapper, never null.
			if (word == null || rc == null) {   return returnit;    }

			// A zero block-progression size is replaced by the parent's, but only when there is a
			// parent.
			if (word.allocation_block_progression_dimension == 0) {

				ObjectWithAttributes pa = word.getParent();

				if  (pa != null) {

					word.allocation_block_progression_dimension = pa.allocation_block_progression_dimension;

				}

			}


			getWritableGraphics000(returnit, word, rc);
			return returnit;
		}


		private static int getStartIndent(FOLeader word) {
			int startIndent = word.GetIndentStart();
			if (word.traits_rtl) {
				startIndent = word.GetIndentEnd();
			}

			return startIndent;
		}


		private static int getThickness(FOLeader word) {

			int thickness = word.get(Ids.RULE_THICKNESS).getMps(word);

			return thickness;

		}




		private static void applyAlignmentAdjust(FOLeader word, XY start, XY end) {

			ibex4.properties.Property tmp_p = word.get(Ids.ALIGNMENT_ADJUST);
			string aligment_adjust = tmp_p.getString(word);




		}

		private static void getWritableGraphics000(SegmentListWrapper result, FOLeader word, RenderingContext rc)
		{
			int startIndent = getStartIndent(word);
			int thickness = getThickness(word);
			ibex4.color.FOColour colour = word.foreground_color;
			XY start = word.getStart();
			XY end = new XY();
			end.ax = start.ax + word.allocation_ipd ;


			applyAlignmentAdjust(word, start, end);

			end.ay = start.ay;

				if (thickness > 0) {

	

				// Draw line.
				XY dash_start = new XY(start);
				XY dash_end = new XY(start);
				dash_start.ax += DASH_SPACE;
				dash_end.ax = dash_start.ax + DASH_LEN;
				// From here on, the leader's block-progression size is the rule thickness.
				word.allocation_block_progression_dimension = thickness;

				// A dash is drawn only if it ends strictly before the end point, and the first
				// pitch after the start is left empty. Example: with start 0 and width 20000, the
				// first dash spans 8000 to 12000; the next would end at exactly 20000, so it is
				// not drawn.
				while (dash_end.ax < end.ax) {
					Segment dash = Segment.absolute(rc, dash_start, dash_end, thickness, colour);


					result.push_back(dash);

					dash_start.ax += DASH_SPACE;
					dash_end.ax = dash_start.ax + DASH_LEN;
				}

			} 



		}



	}

}
