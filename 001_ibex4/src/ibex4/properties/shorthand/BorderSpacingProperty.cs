/*
 * Splits the border-spacing shorthand into horizontal and vertical spacing. These are held inside
 * a BORDER_SPACING property on the container, which is created and added when the container has
 * none.
 */
using ibex4.ids;
using ibex4.logging;
using ibex4.logical;
using ibex4.regularex;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    internal class BorderSpacingProperty : ShortHandPropertyExpander
	{
		public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
		{
			// A null or empty value sets nothing.
			if (s == null || s.Length == 0)
			{
				return;
			}
			// "inherit" is only logged and sets nothing.
			if ("inherit".Equals(s))
			{
				Logger.getLogger().info("border-spacing using 'inherit' is not supported");
				return;
			}
			else
			{
				string[] items = RegexWrapper.Split(s, " ");
				Property border_spacing;
				// An existing BORDER_SPACING property is reused, so both spacing parts are written
				// into the same object.
				if (container.GetHasProperty(IIDs.BORDER_SPACING))
				{
					border_spacing = container.@get(IIDs.BORDER_SPACING);
				}
				else
				{
					border_spacing = rc.getFactory().makeNew(IIDs.BORDER_SPACING);
					container.addProperty(IIDs.BORDER_SPACING, border_spacing);
				}
				Property borderhor = border_spacing.@get(IIDs.BORDER_HORIZONTAL_SPACING);
				Property borderver = border_spacing.@get(IIDs.BORDER_VERTICAL_SPACING);
				// One value sets both directions, for example "2pt". Two values set horizontal
				// then vertical, for example "2pt 4pt". Three or more values are only logged.
				if (items.Length == 1)
				{
					borderhor.setSpecified(rc, s);
					borderver.setSpecified(rc, s);
				}
				else if (items.Length == 2)
				{
					borderhor.setSpecified(rc, items[0]);
					borderver.setSpecified(rc, items[1]);
				}
				else
				{
					Logger.getLogger().info("border-spacing using '" + s + "' is not supported, should be one or two values");
				}
			}
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "border-spacing";
		}
	}
}
