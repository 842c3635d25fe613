using ibex4.formatters;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.collections;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.constants;
using BidiType = ibex4.constants.BidiType;


namespace ibex4.layout
{
	internal class PCDATAPlacer : TextTransformElementPlacer
	{

		public PCDATAPlacer ()
			: base (Behaviours.pcdata)
		{
		}
		
		/// <summary>
		/// Text can always be split, so the base placer may call splitWord when it overflows.
		/// </summary>
		public override bool getWordCanBeSplit ()
		{
			return true;
		}

		/// <summary>
		/// Splits the text so that it fits in the room left on the line.
		/// Soft hyphenation points are preferred, then hard hyphenation,
		/// otherwise the text is split without hyphens. The overflow gets
		/// fresh copies of the leading and trailing edges of the original.
		/// The text is then appended to the current line, the line is spaced out
		/// and the block no longer has an active line.
		/// </summary>
		/// <returns>the overflow text, or null if there is none</returns>
		protected override InlineLevelNode splitWord (RenderingContext rc, AreaStack stack, FOLine currentLine, InlineLevelNode abs, int room)
		{
			var fopcd = (PCDATA)abs;

			string hyphenate_string = fopcd.@get (Ids.HYPHENATE).getSpecifiedWithUnits ();
			HyphenCounts hyphen_counts = HyphenCounts.ZERO;
			if ("true".Equals (hyphenate_string)) {
				hyphen_counts = fopcd.getHyphenCounts ();
			}
			// Room is kept for the closing inline edges. With 5000 room and 1200 of trailing
			// edges, the text gets 3800.
			room -= fopcd.getSumOfTrailingEdges ();
			PCDATA overflowPCDATA = null;
			// With no room left, nothing is split. The whole text goes on this line and null is
			// returned.
			if (room > 0) {
				// A hyphenate value other than "true" leaves all counts at zero, which always
				// leads to the no-hyphens split.
				if (hyphen_counts.soft > 0) {
					// Break it at <wbr> or <hyph class="soft">etc)
					overflowPCDATA = fopcd.shrinkAndReturnOverflow_SoftHyphenate (rc, room, true, hyphen_counts);
				} else if (hyphen_counts.ascii > 0 || hyphen_counts.unicode > 0) {
					// Break it at <hyph class="soft">, always breaking it by inserting a "-" (if the line is wide enough for that)
					overflowPCDATA = fopcd.shrinkAndReturnOverflow_HardHyphenate (rc, room, true, hyphen_counts);
				} else {
					overflowPCDATA = fopcd.shrinkAndReturnOverflow_NoHyphens (rc, room, true);
				}

				// The overflow's edges still point at the original text, so they are rebuilt from
				// new markers for the same inlines.
				if (overflowPCDATA != null && fopcd != null) {
					//Edges need to be replaced with copies because Edges reference their PCDATA
					overflowPCDATA.leading_edges.clear ();
					overflowPCDATA.trailing_edges.clear ();

					foreach (Edge origEdge in fopcd.leading_edges) {
						var start = new InlineStartMarker (rc, origEdge.inline);
						start.setProperties (origEdge.inline.getProperties ());
						start.calcBackgroundTraits ();
						// addLeadingEdge is for leading edges
						Edge os2 = overflowPCDATA.addLeadingEdge (origEdge.inline, start);
					}

					foreach (Edge origEdge in fopcd.trailing_edges) {
						var end = new InlineEndMarker (rc, origEdge.inline);
						end.setProperties (origEdge.inline.getProperties ());
						// addTrailingEdge is for trailing edges
						Edge os = overflowPCDATA.addTrailingEdge (origEdge.inline, end);
						// Only trailing edges carry their activated state over to the copy.
						os.activated = origEdge.activated;
					} // end foreach
				} // end if overflowPCDATA !null
			}
			
			currentLine.push_back (fopcd);
			FOBlock block = stack.getBlockNotWrapper ();
			// The line's old height is taken out before spacing out and the new one is added
			// after. This keeps the block's running total from counting the line twice.
			block.cumulative_block_progression_dimension -= currentLine.allocation_block_progression_dimension;
			currentLine.spaceoutAndCheckOverflow (rc, false);
			block.cumulative_block_progression_dimension += currentLine.allocation_block_progression_dimension;
			
			// Clearing the active line makes the overflow start on a new line.
			block.setActiveLine (null);

			return overflowPCDATA;
		}
	}
}
