/*
 * Places an inline, or any type passed through the second constructor such as a bidi-override, by
 * positioning its children and returning null. Two private helpers copy an inline's space-start or
 * space-end length onto a marker node. They set the marker's retain flag when the property's
 * conditionality is retain or its precedence is force.
 */
using System;

using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.layout;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.visitors;

namespace ibex4.layout {
    /// <summary>
    /// Concrete class of Placer Template pattern.
    ///
    /// Place an inline.
    /// </summary>
    class InlinePlacer : AbstractInlinePlacer {

        public InlinePlacer()
            : base(Behaviours.inline) {
        }

        /// <summary>
        /// Lets subclasses such as BidiOverridePlacer supply their own behaviour while keeping this
        /// placement logic.
        /// </summary>
        public InlinePlacer(PlacerBehaviour child)
            : base(child) {
        }

        public override InlineLevelNode placeNormally(RenderingContext rc, AreaStack stack,
              Spacing spacing, BlockOrInlineLevelNode prevAreaForSpacing, BlockOrInlineLevelNode node, int current_column_number_zerobased) {
            positionChildren(rc, stack, spacing, node, current_column_number_zerobased);
            return null;    
        }

        private void applySpaceStart(InlineLevelNode start_marker, int space_start, FOInline inline) {
            // The raw length is stored whether or not the space is retained; either check below
            // can set the flag, and neither clears it, so an earlier true survives.
            start_marker.inline_raw_space_start = space_start;
            SpaceStartProperty spaceStart = (SpaceStartProperty)inline.get(PropertyConstants.SPACE_START);
            Property curr_val = spaceStart.get(Ids.CONDITIONALITY);
            if ("retain".Equals(curr_val.getSpecifiedWithUnits())) {
                start_marker.inline_retain_space_start = true;
            }
            curr_val = spaceStart.get(Ids.PRECEDENCE);
            if ("force".Equals(curr_val.getSpecifiedWithUnits())) {
                start_marker.inline_retain_space_start = true;
            }
        }

        /// <summary>
        /// Mirrors applySpaceStart for the end side: conditionality discard with precedence force
        /// still sets the flag through the second check.
        /// </summary>
        private void applySpaceEnd(InlineLevelNode end_marker, int space_end, FOInline inline) {
            end_marker.inline_raw_space_end = space_end;
            SpaceEndProperty spaceEnd = (SpaceEndProperty)inline.get(PropertyConstants.SPACE_END);
            Property curr_val = spaceEnd.get(Ids.CONDITIONALITY);
            if ("retain".Equals(curr_val.getSpecifiedWithUnits())) {
                end_marker.inline_retain_space_end = true;
            }
            curr_val = spaceEnd.get(Ids.PRECEDENCE);
            if ("force".Equals(curr_val.getSpecifiedWithUnits())) {
                end_marker.inline_retain_space_end = true;
            }
        }
    }
}
