/*
 * Expands the position shorthand into absolute-position and, for absolute and fixed,
 * area-division. Each value is set only if not already present, at the POSITION precision level.
 */
using System;
using ibex4.constants;
using ibex4.ids;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
	[Serializable]
	internal class PositionProperty : ShortHandPropertyExpander
	{
		public static string getPropertyName()
		{
			return "position";
		}
		public override string getName()
		{
			return getPropertyName();
		}

		public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
		{
			if ("static".Equals(s))
			{
				// "static" and "relative" are copied straight to absolute-position.
				setAttributeIfNotAlreadySet(rc, container, IIDs.ABSOLUTE_POSITION, "static", PrecisionLevels.POSITION);
			}
			else if ("relative".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.ABSOLUTE_POSITION, "relative", PrecisionLevels.POSITION);
			}
			else if ("absolute".Equals(s))
			{
				// "absolute" and "fixed" leave absolute-position as "static" and put the keyword
				// into area-division.
				setAttributeIfNotAlreadySet(rc, container, IIDs.ABSOLUTE_POSITION, "static", PrecisionLevels.POSITION);
				setAttributeIfNotAlreadySet(rc, container, IIDs.AREA_DIVISION, "absolute", PrecisionLevels.POSITION);
			}
			else if ("fixed".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.ABSOLUTE_POSITION, "static", PrecisionLevels.POSITION);
				setAttributeIfNotAlreadySet(rc, container, IIDs.AREA_DIVISION, "fixed", PrecisionLevels.POSITION);
			}
			else
			{
				// Any other value only logs a warning.
				Logger.getLogger().warning("Property 'absolute' is set to unrecognised value '" + s + "'");
			}
		}
	}
}
