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
	/// <summary>
	/// Lets the base placer fit a leader by shrinking it to the room left on the line instead of
	/// splitting it.
	/// </summary>
	internal class LeaderPlacer : AbstractInlinePlacer
	{
		public LeaderPlacer ()
			: base (Behaviours.leader)
		{
		}
		
		/// <summary>
		/// If the leader is bigger than the space remaining on a line,
		/// * and the current line is not empty
		/// then reduce the leader width to the room remaining,
		/// if the minimum leader width (given by leader-length.minimum) is not too large.
		/// Return widthSoFar+ reduced newWidth, as the return value
		/// on which the placer base class will base its decision whether it fits.
		/// If it doesn't fit, the placer base class may try to split it,
		/// but that won't work, so we will end up trying the next line.
		/// This ensures that the reduction of leader-width will happen 
		/// as soon as possible.
		/// If the currentline is empty, we will not reduce its width,
		/// but return the un-reduced value of widthSoFar+ the width of the fo:leader,
		/// causing it to go on the next line, and there it will be reduced in width at once.
		/// </summary>
		protected override int shrink (AreaStack stack, int widthSoFar, int proposedWidth, int lineWidth, FOLine currentLine, InlineLevelNode word)
		{
			var fo_leader = (FOLeader)word;
			// Shrinking only applies when the leader overflows a line that already holds words. On
			// an empty line the full width is returned, so the leader moves on and shrinks there.
			if (proposedWidth > lineWidth && !currentLine.getHasNoWords ()) {
				int room = lineWidth - widthSoFar; // room for the leader
								
				//** here we should use the minimum, but because of the way it is done,
				//** it will happen that the reduction will happen at the first possible moment,
				//** i.e. as soon as there is not enough room.
								
				Property max_length_prop = fo_leader.@get (Ids.LEADER_LENGTH).@get (Ids.MINIMUM);

				// An auto leader-length.minimum counts as zero, so the leader can shrink to any
				// room.
				int max = 0;
				if (!max_length_prop.getIsAuto (fo_leader)) {
					max = max_length_prop.getMps (currentLine, 0);
				}
				
				// If the minimum cannot fit, the width stays as it is and the overflow pushes the
				// leader to the next line.
				if (max > room) {	// too small to fit the minimum
					;// no END_OF_LINE ... yet; we will try the next line.			
				} else {
					fo_leader.reduceWidthTo (room, true);			
				}
        // This is recomputed even when nothing was reduced, so the result always reflects the
        // leader's current allocation.
        proposedWidth = widthSoFar + fo_leader.allocation_ipd;
			}
			return proposedWidth;
		}
	}
}
