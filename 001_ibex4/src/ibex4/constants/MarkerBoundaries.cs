/*
 * Names the three marker boundary values: document, page and page sequence.
 */
namespace ibex4.constants
{
    internal class MarkerBoundaries
    {
        public const string DOCUMENT = "document";

        public const string PAGE = "page";

        public const string PAGE_SEQUENCE = "page-sequence";
    }
}
