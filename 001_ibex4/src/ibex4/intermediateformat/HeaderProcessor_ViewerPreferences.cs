/*
 * Pairs the element name viewer-preferences with header type viewer_preferences through
 * SimpleHeaderProcessor.
 */
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
class HeaderProcessor_ViewerPreferences : SimpleHeaderProcessor
    {
        public HeaderProcessor_ViewerPreferences()
            : base("viewer-preferences", header_type.viewer_preferences)
        {
        }
    }
}
