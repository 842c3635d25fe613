/*
 * Receives inline nodes through push_back and exposes the last child. It also gives the
 * whitespace, linefeed and whitespace-collapse settings that apply to incoming text, and reports
 * whether the content ends in inline elements that will form an inline.
 */
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.interfaces
{
    internal interface ITextDestination
    {
        void push_back(InlineLevelNode node);
		ObjectWithAttributes getLastChild();

		ibex4.constants.eWhitespaceTreatment getWhitespaceTreatment();
		ibex4.constants.eLinefeedTreatment getLinefeedTreatment();
		ibex4.constants.eWhitespaceCollapse getWhitespaceCollapse();
		bool getEndsWithInlineElementsWhichWillMakeAnInline();
    }
}
