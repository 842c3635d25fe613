/*
 * Holds a change bar's style properties and the objects it spans, and computes the bar's vertical
 * extent within one normal flow reference area. Callers add objects with addBlock.
 * updateDimensions then merges the top offsets and heights of the objects in the given area into a
 * single span and decides whether the bar is drawn. clearBlocksList empties the list.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.properties;

using System;
using ibex4.regions;

namespace ibex4.renderer {
	class ChangeBar : ObjectWithAttributes, AnObjectWithBorders {
		private ExtendedList<Object> _objects_inside_change_bar = new ExtendedList<object>();
		/// <summary>
		/// Set only by updateDimensions. It stays false until a call finds at least one object in
		/// the requested area.
		/// </summary>
		private bool _should_be_rendered = false;

		public ChangeBar(RenderingContext rc) : base(rc) {}

		public Property get_change_bar_color_property { get { return get(Ids.CHANGE_BAR_COLOR); } }
		public Property get_change_bar_offset_property { get { return get(Ids.CHANGE_BAR_OFFSET); } }
		public Property get_change_bar_position_property { get { return get(Ids.CHANGE_BAR_PLACEMENT); } }
		public Property get_change_bar_style_property { get { return get(Ids.CHANGE_BAR_STYLE); } }
		public Property get_change_bar_width_property { get { return get(Ids.CHANGE_BAR_WIDTH); } }
		public Property get_inline_progression_direction_property { get { return get(Ids.INLINE_PROGRESSION_DIRECTION); } }

		public bool getShouldBeRendered() {
			return _should_be_rendered;
		}

		public void clearBlocksList() {
			_objects_inside_change_bar.clear();
		}

		public void addBlock(ObjectWithAttributes block) {
			_objects_inside_change_bar.push_back(block);
		}

		public void updateDimensions(NormalFlowReferenceArea containing_nfra) {
			// Reset first, so an empty list, or an area holding none of the objects, leaves the
			// bar hidden.
			_should_be_rendered = false;
			if (ExtendedList<Object>.empty(_objects_inside_change_bar)) {
				return;
			}
			var found = false;
			foreach (ObjectWithAttributes lobj in _objects_inside_change_bar) {
				// Only render change bars that is located in the same NFRA.
				if (lobj.getContainingNFRA() != containing_nfra) {
					continue;
				}

				int boxT = lobj.getCumulativeOffsetFromNFRA_V(null);

				// compute the containing block reference area up
				var average_case_containing_ra = lobj.getContainingReferenceArea();


				// If we are inside a line (and deferral is going on) add top offset so that the
				// change bar is in sync with the text.
				var l = lobj.getContainingLine();
				if (l != null) {
					if (l.getIsDeferred()) {
						boxT += l.cached_top_offset;
					}
				}

				// The first matching object sets the span directly, and each later one can only
				// widen it.
				if (found == false) {
					allocation_offset_top_edge = boxT;
					allocation_block_progression_dimension = lobj.allocation_block_progression_dimension;
					_should_be_rendered = true;
					found = true;
				} else {
					int boxB = boxT + lobj.allocation_block_progression_dimension;
					int edgeB = allocation_offset_top_edge + allocation_block_progression_dimension;
					// Union of two spans: a span with top 10 and height 20 (ending at 30) and a
					// box with top 25 and height 15 (ending at 40) give top 10 and height 40 - 10
					// = 30.
					allocation_offset_top_edge = Math.Min(allocation_offset_top_edge, boxT);
					allocation_block_progression_dimension = Math.Max(boxB, edgeB) - allocation_offset_top_edge;
				}
			}
		}
	}
}
