/*
 * Expands the white-space keywords "normal", "pre" and "nowrap" into four properties:
 * treat-as-space, collapse-space, treatment around linefeeds and line wrapping. The class derives
 * from UnimplementedShortHandProperty but overrides createRealProperties with this mapping. Each
 * value is set only if it is not already present, at the WHITE_SPACE precision level.
 */
using ibex4.constants;
using ibex4.ids;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{

    /// <summary> This class expands the white-space shorthand, which expands to 
	/// white-space-treatment, white-space-collapse(CSS3), white-space(CSS2), wrap-option
	/// </summary>
	internal class WhiteSpaceShorthandExpander : UnimplementedShortHandProperty
	{
		public override string getName()
		{
			return getPropertyName();
		}

		public static string getPropertyName()
		{
			return "white-space";
		}

		/// <summary>
		/// Matching is exact and case-sensitive. A value other than the recognised keywords sets
		/// nothing and logs nothing.
		/// </summary>
		public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string white_space)
		{
			// "normal" collapses spaces, ignores spaces around linefeeds and wraps lines.
			if ("normal".Equals(white_space))
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.TREAT_AS_SPACE, "treat-as-space", 
					PrecisionLevels.WHITE_SPACE);
				setAttributeIfNotAlreadySet(rc, container, IIDs.COLLAPSE_SPACE, "true", 
					PrecisionLevels.WHITE_SPACE);
				setAttributeIfNotAlreadySet(rc, container, IIDs.TREAT_AROUND_NEWLINE, 
					"ignore-if-surrounding-linefeed", PrecisionLevels.WHITE_SPACE);
				setAttributeIfNotAlreadySet(rc, container, IIDs.LINE_WRAP, "wrap", 
					PrecisionLevels.WHITE_SPACE);
			}
			else if ("pre".Equals(white_space))
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.TREAT_AS_SPACE, "preserve", 
					PrecisionLevels.WHITE_SPACE);
				setAttributeIfNotAlreadySet(rc, container, IIDs.COLLAPSE_SPACE, "false", 
					PrecisionLevels.WHITE_SPACE);
				setAttributeIfNotAlreadySet(rc, container, IIDs.TREAT_AROUND_NEWLINE, "preserve", 
					PrecisionLevels.WHITE_SPACE);
				setAttributeIfNotAlreadySet(rc, container, IIDs.LINE_WRAP, "no-wrap", 
					PrecisionLevels.WHITE_SPACE);
			}
			else if ("nowrap".Equals(white_space) || "no-wrap".Equals(white_space))
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.TREAT_AS_SPACE, "treat-as-space", 
					PrecisionLevels.WHITE_SPACE);
				setAttributeIfNotAlreadySet(rc, container, IIDs.COLLAPSE_SPACE, "true", 
					PrecisionLevels.WHITE_SPACE);
				setAttributeIfNotAlreadySet(rc, container, IIDs.TREAT_AROUND_NEWLINE, 
					"ignore-if-surrounding-linefeed", PrecisionLevels.WHITE_SPACE);
				setAttributeIfNotAlreadySet(rc, container, IIDs.LINE_WRAP, "no-wrap", 
					PrecisionLevels.WHITE_SPACE);
			}
		}
    }
}
