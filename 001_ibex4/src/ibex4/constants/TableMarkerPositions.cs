/*
 * Table counterparts of MarkerPositions, with "table" in place of "page".
 * FIRST_INCLUDING_CARRYOVER is identical in both classes.
 */
namespace ibex4.constants
{
    internal class TableMarkerPositions
    {
        public const string FIRST_STARTING_WITHIN_TABLE = "first-starting-within-table";

        public const string FIRST_INCLUDING_CARRYOVER = "first-including-carryover";

        public const string LAST_STARTING_WITHIN_TABLE = "last-starting-within-table";

        public const string LAST_ENDING_WITHIN_TABLE = "last-ending-within-table";
    }
}
