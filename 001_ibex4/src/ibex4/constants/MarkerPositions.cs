/*
 * Holds the four marker position values. FIRST_INCLUDING_CARRYOVER has the same string as its
 * TableMarkerPositions counterpart.
 */
namespace ibex4.constants
{
    internal class MarkerPositions
    {
        public const string FIRST_INCLUDING_CARRYOVER = "first-including-carryover";

        public const string LAST_STARTING_WITHIN_PAGE = "last-starting-within-page";

        public const string FIRST_STARTING_WITHIN_PAGE = "first-starting-within-page";

        public const string LAST_ENDING_WITHIN_PAGE = "last-ending-within-page";
    }
}
