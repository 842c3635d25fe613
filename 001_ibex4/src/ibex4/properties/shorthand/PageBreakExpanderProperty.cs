/*
 * Translates a page-break keyword into a pair of values, one for a break property and one for a
 * keep property. Subclasses choose which two property ids are used and the precision level.
 */
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    internal abstract class PageBreakExpanderProperty : ShortHandPropertyExpander
	{
		/// <summary>
		/// Id of the property that receives the break value, such as "page" or "odd-page".
		/// </summary>
		private short _breakProperty;
		/// <summary>
		/// Id of the property that receives the keep value, which is "always" only for "avoid" and
		/// "auto" otherwise.
		/// </summary>
		private short _keepProperty;
		private short _precisionLevel;

		public PageBreakExpanderProperty(short breakId, short keepId, short precisionLevel)
		{
			_breakProperty = breakId;
			_keepProperty = keepId;
			_precisionLevel = precisionLevel;
		}

		/// <summary>
		/// Matching is exact and case-sensitive. Example: "right" sets the break property to
		/// "odd-page" and the keep property to "auto".
		/// </summary>
		public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
		{
			if ("auto".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, _breakProperty, "auto", _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _keepProperty, "auto", _precisionLevel);
			}
			else if ("always".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, _breakProperty, "page", _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _keepProperty, "auto", _precisionLevel);
			}
			else if ("avoid".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, _breakProperty, "auto", _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _keepProperty, "always", _precisionLevel);
			}
			else if ("left".Equals(s))
			{
				// "left" maps to an even-page break.
				setAttributeIfNotAlreadySet(rc, container, _breakProperty, "even-page", _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _keepProperty, "auto", _precisionLevel);
			}
			else if ("right".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, _breakProperty, "odd-page", _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _keepProperty, "auto", _precisionLevel);
			}
			else
			{
				// An unrecognised value only logs a warning and sets neither property.
				Logger.getLogger().warning(" attribute set to '" + s + "' which is not valid ");
			}
		}
	}
}
