using System;

using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.utils
{
	/// <summary>
	/// Aligns the content of a line within the inline-progression-dimension available to it:
	/// removes the spaces suppressed at the line's ends, expands the leaders on the line
	/// towards their maximum length to take up the space left over, then places the content
	/// at the end (right), in the middle (center) or stretches the inter-word spaces so that
	/// the content fills the line (justify). Left (start) alignment needs an offset of 0,
	/// which the line sets itself.
	/// </summary>
	internal class Justifier
	{
		public Justifier()
		{
		}

		/// <summary>
		/// text-align end/right: expand the leaders, then offset the content by whatever
		/// space is still left so that it ends at the end of the line.
		/// </summary>
		public void expandLeaderAndSetAlignmentOffset_Right(RenderingContext rc, int area, FOLine line)
		{
			int remaining = expandLeaders(line, area);
			line.setAlignmentOffset(Math.Max(0, remaining));
		}

		/// <summary>
		/// text-align center: expand the leaders, then offset the content by half the space
		/// still left.
		/// </summary>
		public void ExpandLeaderAndSetAlignmentOffset_Center(RenderingContext rc, int area, FOLine line)
		{
			int remaining = expandLeaders(line, area);
			line.setAlignmentOffset(Math.Max(0, remaining / 2));
		}

		/// <summary>
		/// text-align justify: expand the leaders, then share the space still left among the
		/// inter-word spaces of the line. A line without spaces stays at the start.
		/// </summary>
		public void expandLeaderAndSetAlignmentOffset_Justify(RenderingContext rc, int area, FOLine line)
		{
			line.setAlignmentOffset(0);

			ExtendedList<InlineLevelNode> spaces = new ExtendedList<InlineLevelNode>();
			foreach (object o in line)
			{
				InlineLevelNode node = o as InlineLevelNode;
				if (node is PCDATA_WordBreakBase && node.getIsWhitespace())
				{
					// undo an earlier justification of this line before measuring it again
					node.expandFirstCharBy(0);
					spaces.push_back(node);
				}
			}

			int remaining = expandLeaders(line, area);
			if (remaining <= 0 || spaces.empty())
				return;

			int each = remaining / spaces.size();
			int extra = remaining % spaces.size();
			foreach (InlineLevelNode space in spaces)
			{
				int increase = each;
				if (extra > 0)
				{
					increase++;
					extra--;
				}
				space.expandFirstCharBy(increase);
			}
		}

		/// <summary>
		/// Trims a start-aligned line: the spaces at its start and end are suppressed.
		/// </summary>
		public void trimBasedOnAlignment_Left(RenderingContext rc, FOLine line)
		{
			trimSpaces(line);
		}

		/// <summary>
		/// Trims an end-aligned line: the spaces at its start and end are suppressed, so that
		/// the last visible character ends on the end edge.
		/// </summary>
		public void trimBasedOnAlignment_Right(RenderingContext rc, FOLine line)
		{
			trimSpaces(line);
		}

		/// <summary>
		/// Trims a centred line: the spaces at its start and end are suppressed, so that the
		/// visible content is centred.
		/// </summary>
		public void trimBasedOnAlignment_Center(RenderingContext rc, FOLine line)
		{
			trimSpaces(line);
		}

		/// <summary>
		/// Trims a justified line: the spaces at its start and end are suppressed, so that the
		/// visible content reaches both edges.
		/// </summary>
		public void trimBasedOnAlignment_Justify(RenderingContext rc, FOLine line)
		{
			trimSpaces(line);
		}

		/// <summary>
		/// Space at a line break is suppressed (suppress-at-line-break="auto" for U+0020).
		/// </summary>
		private void trimSpaces(FOLine line)
		{
			if (line == null || line.empty())
				return;

			line.deleteTrailingSpaces();
			while (!line.empty())
			{
				InlineLevelNode first = line.first();
				if (!(first is PCDATA_WordBreakBase) || !first.getIsWhitespace())
					break;

				int before = line.size();
				line.deleteLeadingSpace();
				if (line.size() == before)
					break;
			}
		}

		/// <summary>
		/// The inline-progression-dimension the content of the line takes, measured as the
		/// line positions its words (space before and after, width, borders and padding of
		/// the inlines that start or end on the word).
		/// </summary>
		private static int getContentWidth(FOLine line)
		{
			int width = 0;
			foreach (object o in line)
			{
				InlineLevelNode word = o as InlineLevelNode;
				if (word == null)
					continue;

				width += word.space_before + word.allocation_ipd + word.space_after
					+ word.getSumOfLeadingEdges() + word.getSumOfTrailingEdges();
			}
			return width;
		}

		/// <summary>
		/// Lengthens the leaders of the line, from their optimum towards their maximum
		/// leader-length, sharing out the space the content leaves free in area.
		/// </summary>
		/// <returns>the space still free after expansion (negative if the content overflows)</returns>
		private int expandLeaders(FOLine line, int area)
		{
			if (line == null)
				return 0;

			ExtendedList<FOLeader> leaders = new ExtendedList<FOLeader>();
			foreach (object o in line)
			{
				FOLeader leader = o as FOLeader;
				if (leader != null)
				{
					// back to the optimum length before measuring the line again
					leader.expandFirstCharBy(0);
					leaders.push_back(leader);
				}
			}

			int remaining = area - getContentWidth(line);
			if (remaining <= 0 || leaders.empty())
				return remaining;

			int count = leaders.size();
			int[] room = new int[count];
			int[] increase = new int[count];
			for (int i = 0; i < count; i++)
				room[i] = Math.Max(0, getMaximumLength(leaders.getAt(i), area) - leaders.getAt(i).allocation_ipd);

			// share the space equally among the leaders that can still grow
			while (remaining > 0)
			{
				int growable = 0;
				for (int i = 0; i < count; i++)
					if (room[i] > 0)
						growable++;

				if (growable == 0)
					break;

				int share = Math.Max(1, remaining / growable);
				for (int i = 0; i < count && remaining > 0; i++)
				{
					if (room[i] <= 0)
						continue;

					int add = Math.Min(Math.Min(share, room[i]), remaining);
					increase[i] += add;
					room[i] -= add;
					remaining -= add;
				}
			}

			for (int i = 0; i < count; i++)
			{
				if (increase[i] > 0)
					leaders.getAt(i).expandFirstCharBy(increase[i]);
			}

			return remaining;
		}

		/// <summary>
		/// The maximum of the leader's leader-length (100% of the line by default).
		/// </summary>
		private static int getMaximumLength(FOLeader leader, int area)
		{
			int maximum = 0;
			try
			{
				Property length = leader.get_p_leader_length();
				ibex4.properties.compound.Space space = length as ibex4.properties.compound.Space;
				if (space != null && space.getMaximum() != null)
					maximum = space.getMaximum().getMps(leader, area);
			}
			catch (Exception)
			{
				maximum = 0;
			}

			if (maximum <= 0 || maximum > area)
				maximum = area;

			return maximum;
		}
	}
}
