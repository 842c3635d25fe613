/*
 * Turns a leader into either one solid rule or a pair of thinner parallel rules, drawn as absolute
 * segments. Like the dash builder, it first gives the leader its parent's block-progression size
 * when its own is zero. It reads the thickness from the rule-thickness property and spans the
 * leader's start to start plus its allocated inline width at one height. The thickness then
 * becomes the leader's block-progression size. Nothing is drawn when the thickness is not
 * positive.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.constants;

namespace ibex4.destinations.pdf.leaderwriters {

	internal class RuleFactory {


		private RuleFactory () { }

		static public SegmentListWrapper getWritableGraphics(FOLeader word, RenderingContext rc, bool doubleLine)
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


			getWritableGraphics000(returnit, word, rc, doubleLine);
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


		private static void adjustForLineThickness(FOLeader word, XY start) {

			int thickness = getThickness(word);
			start.ay -= (thickness / 2);

		}


		private static void getWritableGraphics000(SegmentListWrapper result, FOLeader word, RenderingContext rc, bool doubleLine)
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

				word.allocation_block_progression_dimension = thickness;


				// A single rule uses the full thickness. A double rule draws two lines, each a
				// third of the thickness: the first is raised by a third, and the second sits one
				// gap below the first.
				if (!doubleLine) {

					Segment rule = Segment.absolute(rc, start, end, thickness, colour);

					result.push_back(rule);

				} else {

					// Draw line.
					// push the doubles up a bit from the line
					start.ay += (thickness / 3);
					end.ay = start.ay;
					// did not use Math.ceil here as do not want sizes between 0 and 1000 to l be 0
					Segment rule =  Segment.absolute(rc, start, end, thickness / 3, colour);


					result.push_back(rule);

					int gap = getGap(thickness);


					start.ay -= 0 + gap;
					end.ay = start.ay;
					// did not use Math.ceil here as do not want sizes between 0 and 1000 to l be 0
					rule =  Segment.absolute(rc, start, end, thickness / 3, colour);


					result.push_back(rule);


				}

			} 



		}


		/// <summary>
		/// The gap is two thirds of the thickness, but never less than 1000. Thickness 900 gives
		/// 600, which is raised to 1000; thickness 6000 gives 4000.
		/// </summary>
		private static int getGap(int thickness) {
			// was 5 /4, tried   1.2 and so on, but reverted to 2/3 in the end.
			int gap = (thickness * 2 / 3);
			if (gap < 1000 ) { gap = 1000; }
			return gap;
		}


	}

}
