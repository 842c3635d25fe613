/*
 * Plain record of a sub-region's allocated height, top offset and column number.
 */
using ibex4.layout;
using ibex4.regions;

namespace ibex4.formatters
{
    internal class SubRegionConstraint
    {
        public int allocationBlockProgressionDimension;
        public int allocation_offset_top_edge;
        public int column_number;
    }
}
