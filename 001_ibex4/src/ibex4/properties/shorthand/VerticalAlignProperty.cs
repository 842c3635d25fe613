/*
 * Converts a CSS vertical-align value into four properties: alignment point, alignment-point
 * shift, baseline shift and dominant baseline. Each keyword writes all four at the VERTICAL_ALIGN
 * precision level, and each one only if the container does not already have it. In every branch
 * the alignment-point shift and dominant baseline are "auto". The branches differ only in the
 * alignment point and baseline shift.
 */
using System;
using ibex4.constants;
using ibex4.ids;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
	[Serializable]
	internal class VerticalAlignProperty : ShortHandPropertyExpander
	{
		/// <summary>
		/// Returns the same literal as getPropertyName.
		/// </summary>
		public override string getName()
		{
			return "vertical-align";
		}

		public static string getPropertyName() 
		{
			return "vertical-align";
		}

		/// <summary>
		/// Matching is exact and case-sensitive. Any value that is not a keyword falls through to
		/// the last branch.
		/// </summary>
		public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
		{
			// "baseline" keeps the baseline alignment point and applies no shift.
			if ("baseline".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT, "baseline", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT_SHIFT, "auto", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.BASELINE_SHIFT, "baseline",
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.DOMINANT_BASELINE, "auto", 
					PrecisionLevels.VERTICAL_ALIGN);
			}
			else if ("top".Equals(s))
			{
				// "top" aligns to the before edge with no baseline shift.
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT, "before-edge", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT_SHIFT, "auto", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.BASELINE_SHIFT, "baseline", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.DOMINANT_BASELINE, "auto",
					PrecisionLevels.VERTICAL_ALIGN);
			}
			else if ("text-top".Equals(s))
			{
				// "text-top" aligns to the text-before edge.
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT, "text-before-edge", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT_SHIFT, "auto", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.BASELINE_SHIFT, "baseline", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.DOMINANT_BASELINE, "auto",
					PrecisionLevels.VERTICAL_ALIGN);
			}
			else if ("middle".Equals(s))
			{
				// "middle" aligns to the middle point, again with a "baseline" shift.
				setAttributeIfNotAlreadySet(rc, container,IIDs.ALIGNMENT_POINT, "middle",
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT_SHIFT, "auto", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.BASELINE_SHIFT, "baseline", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.DOMINANT_BASELINE, "auto",
					PrecisionLevels.VERTICAL_ALIGN);
			}
			else if ("bottom".Equals(s))
			{
				// "bottom" aligns to the after edge.
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT, "after-edge",
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT_SHIFT, "auto", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.BASELINE_SHIFT, "baseline", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.DOMINANT_BASELINE, "auto",
					PrecisionLevels.VERTICAL_ALIGN);
			}
			else if ("text-bottom".Equals(s))
			{
				// "text-bottom" aligns to the text-after edge.
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT, "text-after-edge",
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT_SHIFT, "auto", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.BASELINE_SHIFT, "baseline", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.DOMINANT_BASELINE, "auto",
					PrecisionLevels.VERTICAL_ALIGN);
			}
			else if ("sub".Equals(s))
			{
				// "sub" and "super" keep the baseline alignment point and carry the keyword in the
				// baseline shift instead.
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT, "baseline", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT_SHIFT, "auto", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.BASELINE_SHIFT, "sub",
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.DOMINANT_BASELINE, "auto",
					PrecisionLevels.VERTICAL_ALIGN);
			}
			else if ("super".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container,IIDs.ALIGNMENT_POINT, "baseline", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT_SHIFT, "auto", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.BASELINE_SHIFT, "super",
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.DOMINANT_BASELINE, "auto",
					PrecisionLevels.VERTICAL_ALIGN);
			}
			else
			{
				// Any other value, for example a length such as "3pt", is passed unchanged as the
				// baseline shift, with a baseline alignment point.
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT, "baseline", 
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.ALIGNMENT_POINT_SHIFT, "auto",
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.BASELINE_SHIFT, s,
					PrecisionLevels.VERTICAL_ALIGN);
				setAttributeIfNotAlreadySet(rc, container, IIDs.DOMINANT_BASELINE, "auto",
					PrecisionLevels.VERTICAL_ALIGN);
			}
		}
    }
}
