namespace ibex4.svg.css
{
	/// <summary>
	/// A statement of a CSS style sheet in an SVG style element; rule sets (CssRuleSet) are the kind that is used.
	/// </summary>
	internal abstract class CssStatement
	{
	}
}
