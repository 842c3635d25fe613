/*
 * Classifies the text given for a length-or-percentage property and stores it with the matching
 * property type. Each static setIf helper tests one form, sets the property and returns true on a
 * match, so callers can chain them until one succeeds. setSpecified chains them in a fixed order
 * and ends with a warning and a default when none matches. Subclasses opt in to the auto and none
 * keywords through the two virtual flags.
 */
using ibex4.constants;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    /// <summary>
    /// <para>Base for properties holding a length, a percentage or an expression.</para>
    /// </summary>
    internal abstract class LengthPercentage : Property
    {
        /// <summary>
        /// Any of these characters anywhere in the text marks it as an expression.
        /// </summary>
        private static readonly char[] signifiers = new char[] { '*', '/', '(', ')' };

        /// <summary>
        /// Plus and minus count as operators only past the first character, since a leading sign
        /// belongs to the number.
        /// </summary>
        private static readonly char[] signifiers_plus_and_minus = new char[] { '+', '-' };

        public LengthPercentage(RenderingContext rc)
            : base(rc)
        {
        }

        public LengthPercentage(RenderingContext rc, ePercentRefersTo refers)
            : base(rc)
        {
            setRefersTo(refers);
        }

        /// <summary>
        /// Conditional length-percentage values count as percentages as well as plain percentage
        /// values.
        /// </summary>
        public bool isPercentage()
        {
            return _type == ePropertyType.percentage
                || _type == ePropertyType.length_percentage_conditional;
        }

        protected virtual bool getAllowAuto()
        {
            return false;
        }

        protected virtual bool getAllowNone()
        {
            return false;
        }

        /// <summary>
        /// Each suffix check strips the two-letter unit and keeps the number text, so 12.5mm
        /// becomes length_mm with 12.5. Null or empty text is stored as the number 0 and bare 0 as
        /// 0pt; any other text without a known suffix returns false and leaves the property
        /// untouched.
        /// </summary>
        public static bool setIfLength(Property prop, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                prop.set(ePropertyType.number, "0");
                return true;
            }
            if ("0".Equals(value))
            {
                prop.set(ePropertyType.length_pt, "0");
                return true;
            }
            if (value.EndsWith("cm"))
            {
                prop.set(ePropertyType.length_cm, value.Substring(0, value.Length - "cm".Length));
                return true;
            }
            if (value.EndsWith("px"))
            {
                prop.set(ePropertyType.length_px, value.Substring(0, value.Length - "px".Length));
                return true;
            }
            if (value.EndsWith("em"))
            {
                prop.set(ePropertyType.length_em, value.Substring(0, value.Length - "em".Length));
                return true;
            }
            if (value.EndsWith("in"))
            {
                prop.set(ePropertyType.length_in, value.Substring(0, value.Length - "in".Length));
                return true;
            }
            if (value.EndsWith("mm"))
            {
                prop.set(ePropertyType.length_mm, value.Substring(0, value.Length - "mm".Length));
                return true;
            }
            if (value.EndsWith("pc"))
            {
                prop.set(ePropertyType.length_pc, value.Substring(0, value.Length - "pc".Length));
                return true;
            }
            if (value.EndsWith("pt"))
            {
                prop.set(ePropertyType.length_pt, value.Substring(0, value.Length - "pt".Length));
                return true;
            }
            return false;
        }

        public static bool setIfPercentage(Property prop, string s)
        {
            if (s.EndsWith("%"))
            {
                prop.set(ePropertyType.percentage, s.Substring(0, s.Length - "%".Length));
                return true;
            }
            return false;
        }

        public static bool setIfInherit(Property prop, string s)
        {
            if ("inherit".Equals(s))
            {
                prop.set(ePropertyType.strng, s);
                return true;
            }
            return false;
        }

        public static bool setIfPointsOrEmsOrPc(Property prop, string s)
        {
            if (s.EndsWith("pt"))
            {
                prop.set(ePropertyType.length_pt, s.Substring(0, s.Length - "pt".Length));
                return true;
            }
            if (s.EndsWith("em"))
            {
                prop.set(ePropertyType.length_em, s.Substring(0, s.Length - "em".Length));
                return true;
            }
            if (s.EndsWith("pc"))
            {
                prop.set(ePropertyType.length_pc, s.Substring(0, s.Length - "pc".Length));
                return true;
            }
            return false;
        }

        public static bool setIfZero(Property prop, string s)
        {
            if ("0".Equals(s))
            {
                prop.set(ePropertyType.length_pt, "0");
                return true;
            }
            return false;
        }

        public static bool setIfExpression(Property prop, string s)
        {
            // Null and the literal 0pt are never treated as expressions.
            if (s == null || s == "0pt")
            {
                return false;
            }

            bool is_expression = false;
            if (s.IndexOfAny(signifiers) > -1)
            {
                is_expression = true;
            }
            else if (s.IndexOf("div") > -1)
            {
                is_expression = true;
            }
            else
            {
                // a leading sign is part of the number, not an operator
                string trimmed = s.Trim();
                // Example: 1cm+2mm trims to the same text and has + at index 3, so it is stored as
                // an expression, while -2pt has its sign at index 0 and falls through to return
                // false.
                if (trimmed.IndexOfAny(signifiers_plus_and_minus) > 0)
                {
                    prop.set(ePropertyType.expression, s);
                    return true;
                }
            }

            if (is_expression)
            {
                prop.set(ePropertyType.expression, s);
                return true;
            }
            return false;
        }

        public override void setSpecified(RenderingContext rc, string user_value)
        {
            if (getAllowAuto() && user_value.Equals("auto"))
            {
                base.setSpecified(rc, user_value);
                return;
            }
            if (getAllowNone() && user_value.Equals("none"))
            {
                base.setSpecified(rc, user_value);
                return;
            }

            // Expressions are tried before plain lengths because text such as 1cm+2mm ends in a
            // unit suffix and would otherwise be stored as length_mm with the number text 1cm+2.
            if (setIfExpression(this, user_value))
            {
                return;
            }
            if (setIfLength(this, user_value))
            {
                return;
            }
            if (setIfPercentage(this, user_value))
            {
                return;
            }
            if (setIfInherit(this, user_value))
            {
                return;
            }

            // A bare number gets points appended: 12 parses as a double, 12pt is stored as
            // length_pt 12, and a warning reports the substitution.
            double number;
            if ("0".Equals(user_value))
            {
                setPts("0pt");
            }
            else if (double.TryParse(user_value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number)
                && setIfLength(this, user_value + "pt"))
            {
                warnBadAttribute(user_value, user_value + "pt");
            }
            else
            {
                // Text that fits no form is replaced with a zero length and a warning.
                warnBadAttribute(user_value, "0pt");
                set(ePropertyType.length_cm, "0");
            }
        }
    }
}
