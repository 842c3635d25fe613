/*
 * A CSS rule set made of a selector list and a declaration list. Each getter returns the field's
 * own list, so callers fill it in directly.
 */
using ibex4.formattingobjects;

namespace ibex4.svg.css
{
	class CssRuleSet : CssStatement
	{
		readonly ExtendedList<object> selectors = new ExtendedList<object>();

		public ExtendedList<object> getSelectors()
		{
			return selectors;
		}

		readonly ExtendedList<object> declarations = new ExtendedList<object>();

		public ExtendedList<object> getDeclarations()
		{
			return declarations;
		}
	}
}
