/*
 * Pairs a CSS rule set with one selector string; CssMatchComparer orders matches by that selector.
 */
using ibex4.svg.css;

namespace ibex4.svg
{
	class CssMatch
	{
		public CssRuleSet set;
		public string selector;
	}
}
