/*
 * Splits a one-line border shorthand such as "1pt solid red" into separate width, style and colour
 * properties. The ids of those three properties and a precision level come from each subclass's
 * constructor and are kept in private fields. createRealProperties first joins the inside of any
 * rgb-icc(...) call into one token, lowercases the text and splits it on spaces. It then sorts
 * each token into width, style or colour with regular expressions, and sets each part only if the
 * container does not already have it.
 */
using System;
using System.Text;
using ibex4.constants;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties.bases;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.properties.shorthand
{
    [Serializable]
    internal abstract class AnyBorderShorthandPropertyExpander : ShortHandPropertyExpander
    {
        /// <summary>
        /// Id of the width property that receives the token recognised as a width.
        /// </summary>
        private short _idOfWidthProperty;
        private short _idOfStyleProperty;
        private short _idOfColorProperty;
        /// <summary>
        /// Precision level passed with every value this expander sets.
        /// </summary>
        private short _precisionLevel;

        public AnyBorderShorthandPropertyExpander(short idOfWidthProperty, short idOfStyleProperty, short idOfColorProperty, short precisionLevel)
        {
            _precisionLevel = precisionLevel;
            _idOfWidthProperty = idOfWidthProperty;
            _idOfStyleProperty = idOfStyleProperty;
            _idOfColorProperty = idOfColorProperty;
        }

        /// <summary>
        /// Removes spaces between the "rgb-icc" keyword and the first ')' after it, so the later
        /// split on spaces keeps the call as one token; for example "1pt rgb-icc(1, 2)" becomes
        /// "1pt rgb-icc(1,2)". Only the first rgb-icc is handled, and the text comes back unchanged
        /// when there is no rgb-icc or no closing ')'.
        /// </summary>
        private string removeSpacesInRGBICC(string specified)
        {
            if (specified == null)
            {
                return specified;
            }
            int index = specified.IndexOf("rgb-icc");
            if (index < 0)
            {
                return specified;
            }
            int endIndex = specified.IndexOf(')', index);
            if (endIndex < 0)
            {
                return specified;
            }
            int homeStart = index + StringHelper.length("rgb-icc");
            StringBuilder dest = new StringBuilder();
            dest.Append(specified.Substring(0, homeStart));
            for (int pos = homeStart; pos < endIndex; pos++)
            {
                if (specified[pos] != ' ')
                {
                    dest.Append(specified[pos]);
                }
            }
            dest.Append(specified.Substring(endIndex));
            return dest.ToString();
        }

        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string specified)
        {
            // Spaces are removed before splitting, because the split on spaces would break an
            // rgb-icc call into several tokens.
            specified = removeSpacesInRGBICC(specified);
            if (specified != null)
            {
                specified = specified.ToLower();
            }
            System.String thickMedThin = null;
            System.String borderStyle = null;
            System.String borderColor = null;

            string[] items = RegexWrapper.Split(specified, " ");
            // The anchors belong to the individual alternatives, so a branch such as
            // "^-?\d+(\.\d*)?" accepts any token that starts with a number, for example "2px" or
            // "0.5mm".
            RegexWrapper widthPattern = rc.getRegexWrapperFactory().make("^thin$|^medium$|^thick$|^-?\\d+(\\.\\d*)?|\\.\\d+$|^-?\\d+(\\.\\d*)?|\\.\\d+pt$|^-?\\d+(\\.\\d*)?|\\.\\d+mm$|^-?\\d+(\\.\\d*)?|\\.\\d+in$|^-?\\d+(\\.\\d*)?|\\.\\d+cm$|^-?\\d+(\\.\\d*)?|\\.\\d+px$|^-?\\d+(\\.\\d*)?|\\.\\d+pc$");
            // The style and colour patterns have no anchors, so they accept any token that
            // contains one of the listed words.
            RegexWrapper stylePattern = rc.getRegexWrapperFactory().make("none|hidden|dotted|dashed|solid|double|groove|ridge|inset|outset");
            RegexWrapper colorNamePattern = rc.getRegexWrapperFactory().make("black|silver|gray|white|maroon|red|purple|fuchsia|green|lime|navy|olive|blue|teal|aqua|lightgray|lightgrey|pink|orange|magenta|cyan|transparent|yellow");
            RegexWrapper hexColorPattern = rc.getRegexWrapperFactory().make("#[0-9a-fA-F]+");
            RegexWrapper rgbPattern = rc.getRegexWrapperFactory().make("rgb\\(.*\\)");
            RegexWrapper rgbIccPattern = rc.getRegexWrapperFactory().make("rgb-icc\\(.*\\)");
            // Each part is filled by the first token that matches it, and width is tested before
            // style and colour. A second token that looks like a width is therefore tested against
            // the style and colour patterns. Example: "1pt solid red" gives width "1pt", style
            // "solid" and colour "red".
            foreach (var item in items)
            {
                if (thickMedThin == null && widthPattern.getIsMatch(item))
                {
                    thickMedThin = item;
                }
                else if (borderStyle == null && stylePattern.getIsMatch(item))
                {
                    borderStyle = item;
                }
                else if (borderColor == null && colorNamePattern.getIsMatch(item))
                {
                    borderColor = item;
                }
                else if (borderColor == null && hexColorPattern.getIsMatch(item))
                {
                    borderColor = item;
                }
                else if (borderColor == null && rgbPattern.getIsMatch(item))
                {
                    borderColor = item;
                }
                else if (borderColor == null && rgbIccPattern.getIsMatch(item))
                {
                    borderColor = item;
                }
            }
            // A "none" style or a transparent colour forces the width to "0", even when a width
            // token was given.
            if ("none".Equals(borderStyle))
            {
                thickMedThin = "0";
            }
            if (ColorInherit.TRANSPARENT.Equals(borderColor))
            {
                thickMedThin = "0";
            }
            // A part that no token matched is passed on as null.
            setAttributeIfNotAlreadySet(rc, container, _idOfWidthProperty, thickMedThin, _precisionLevel);
            setAttributeIfNotAlreadySet(rc, container, _idOfStyleProperty, borderStyle, _precisionLevel);
            setAttributeIfNotAlreadySet(rc, container, _idOfColorProperty, borderColor, _precisionLevel);
        }
    }
}
