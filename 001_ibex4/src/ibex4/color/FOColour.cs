/*
 * Holds a colour value string together with a shade modifier, and can build one darker and one
 * lighter variant of itself. The variants share the same value string and differ only in modifier,
 * -1 for darker and +1 for lighter. Equality compares value and modifier, and treats "black" and
 * "#000000" as the same colour.
 */
using System;
using ibex4.properties.bases;

namespace ibex4.color
{
    class FOColour
    {
        public FOColour(string color_value, bool construct_shades)
        {
            value = color_value;
            // Shades are built with construct_shades false, so they have no shades of their own
            // and their darker() and lighter() return null.
            if (construct_shades)
            {
                _darker = new FOColour(color_value, false);
                _darker.modifier--;
                _lighter = new FOColour(color_value, false);
                _lighter.modifier++;
            }
        }
        public string value;
        public short modifier = 0;
        FOColour _lighter;
        FOColour _darker;
        public short getModifier()
        {
            return modifier;
        }
        public string getValue()
        {
            // A null value is returned as null; any other value is returned in lower case, but
            // Equals compares the stored string as it is.
            if (value != null)
            {
                return value.ToLower();
            }
            else return value;
        }
        public FOColour darker()
        {
            return _darker;
        }
        public FOColour lighter()
        {
            return _lighter;
        }

        public bool getIsTransparent()
        {
            return properties.bases.ColorInherit.TRANSPARENT.Equals(value);
        }

        public override bool Equals(object other)
        {
            if (other == null || !(other is FOColour))
            {
                return false;
            }
            else
            {
                FOColour ncolor = (FOColour)other;
                if (ncolor.value == null && value != null)
                {
                    return false;
                }
                // If either side is "black", a match with "black" or "#000000" returns true
                // whatever the modifiers are, and any other case falls through to the final
                // comparison.
                if ("black".Equals(value))
                {
                    if ("black".Equals(ncolor.value))
                        return true;
                    if ("#000000".Equals(ncolor.value))
                        return true;
                }
                else if ("black".Equals(ncolor.value))
                {
                    if ("black".Equals(value))
                        return true;
                    if ("#000000".Equals(value))
                        return true;
                }
                else if (ncolor.value == null && value == null)
                {
                    return true;
                }
                return ncolor.value.Equals(value) && ncolor.modifier == modifier;
            }
        }
        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }
}
