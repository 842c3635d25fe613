/*
 * Splits text-decoration into separate overline, underline and line-through settings by searching
 * for keywords in the value. All of them use the NOT_FROM_SHORTHAND precision level.
 */
using System;
using ibex4.constants;
using ibex4.ids;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.properties.shorthand
{
	[Serializable]
	internal class TextDecorationProperty : ShortHandPropertyExpander
	{
		public override string getName()
		{
			return getPropertyName();
		}
		
		public static string getPropertyName()
		{
			return "text-decoration";
		}

		public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
		{
			// An empty value sets nothing.
			if (StringHelper.empty(s))
			{
				return ;
			}
			// "none" is rewritten as the three negative keywords, so that all three properties are
			// set to their "no-" forms.
			if (s == "none")
			{
				s = "no-overline no-underline no-line-through";
			}
			// The "no-" form must be tested first, because a search for "overline" also finds it
			// inside "no-overline". Example: "underline no-overline" gives overline "no-overline"
			// and underline "underline", and leaves line-through unset.
			if (s.IndexOf("no-overline") != -1)
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.OVERLINE, "no-overline", PrecisionLevels.NOT_FROM_SHORTHAND);
			}
			else if (s.IndexOf("overline") != - 1)
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.OVERLINE, "overline", PrecisionLevels.NOT_FROM_SHORTHAND);
			}
			// Same order rule as above: "no-underline" is tested before "underline".
			if (s.IndexOf("no-underline") != - 1)
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.UNDERLINE, "no-underline", PrecisionLevels.NOT_FROM_SHORTHAND);
			}
			else if (s.IndexOf("underline") != - 1)
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.UNDERLINE, "underline", PrecisionLevels.NOT_FROM_SHORTHAND);
			}
			// A keyword that does not appear in the value leaves that property unset.
			if (s.IndexOf("no-line-through") != - 1)
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.LINE_THROUGH, "no-line-through", PrecisionLevels.NOT_FROM_SHORTHAND);
			}
			else if (s.IndexOf("line-through") != - 1)
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.LINE_THROUGH, "line-through", PrecisionLevels.NOT_FROM_SHORTHAND);
			}
		}
		
	}
}
