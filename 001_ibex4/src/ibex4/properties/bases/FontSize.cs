/*
 * Parses the font-size property. Named sizes come from the rendering context's settings, or from
 * fixed point values when there is no context. "smaller" and "larger" become em multiples. Any
 * other value goes through the LengthPercentage parsers. Percentages resolve against the parent's
 * font size.
 */
using System;

using ibex4.constants;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.properties.bases;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class FontSize : Property
    {
        public FontSize(RenderingContext rc, ePercentRefersTo x) : base(rc)
        {
            _percentRefersTo = x;
        }

        public override Len getPercentageOf(ObjectWithAttributes container)
        {
            return getPercentageOfFontSizeOfParent(container);
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            // The raw string is stored first. Each branch below then sets the parsed value on top
            // of it, so an unrecognised value is left stored as text after the warning.
            base.setSpecified(rc, s);

            if ("xx-small".Equals(s))
            {
                // Without a context, the fixed fallbacks apply: 7.0pt up to 20.7pt for xx-small
                // through xx-large.
                if (rc == null)
                    setPts("7.0pt");
                else
                    setPts(rc.Settings.XX_Small);
            }
            else if ("x-small".Equals(s))
            {
                if (rc == null)
                    setPts("8.3pt");
                else
                    setPts(rc.Settings.X_Small);
            }
            else if ("small".Equals(s))
            {
                if (rc == null)
                    setPts("10.0pt");
                else
                    setPts(rc.Settings.Small);
            }
            else if ("medium".Equals(s))
            {
                if (rc == null)
                    setPts("12.0pt");
                else
                    setPts(rc.Settings.Medium);
            }
            else if ("large".Equals(s))
            {
                if (rc == null)
                    setPts("14.4pt");
                else
                    setPts(rc.Settings.Large);
            }
            else if ("x-large".Equals(s))
            {
                if (rc == null)
                    setPts("17.4pt");
                else
                    setPts(rc.Settings.X_Large);
            }
            else if ("xx-large".Equals(s))
            {
                if (rc == null)
                    setPts("20.7pt");
                else
                    setPts(rc.Settings.XX_Large);
            }
            else if ("smaller".Equals(s))
            {
                if (rc == null)
                    set(ePropertyType.length_em, "0.8em");
                else
                {
                    // The setting must end in "em". The suffix is stripped and the number is
                    // stored as an em length, so "0.8em" is stored as "0.8".
                    if ((rc.Settings.Smaller != null) && (rc.Settings.Smaller.EndsWith("em")))
                    {
                        string num_only = rc.Settings.Smaller.Substring(0, rc.Settings.Smaller.Length - "em".Length);
                        set(ePropertyType.length_em, num_only);
                    }
                    else
                    {
                        // A malformed setting falls back to an absolute 12pt instead of a relative
                        // size.
                        ibex4.logging.Logger.getLogger().warning("Settings.Smaller should end with 'em'");
                        setPts("12pt");
                    }
                }
            }
            else if ("larger".Equals(s))
            {
                if (rc == null)
                    set(ePropertyType.length_em, "1.2em");
                else
                {
                    if ((rc.Settings.Larger != null) && (rc.Settings.Larger.EndsWith("em")))
                    {
                        string num_only = rc.Settings.Larger.Substring(0, rc.Settings.Larger.Length - "em".Length);
                        set(ePropertyType.length_em, num_only);
                    }
                    else
                    {
                        ibex4.logging.Logger.getLogger().warning("Settings.Larger should end with 'em'");
                        setPts("12pt");
                    }
                }
            }
            else if (LengthPercentage.setIfExpression(this, s)) { }
            else if (LengthPercentage.setIfPercentage(this, s)) { }
            else if (LengthPercentage.setIfPointsOrEmsOrPc(this, s)) { }
            else if (LengthPercentage.setIfLength(this, s)) { }
            else if (LengthPercentage.setIfZero(this, s)) { }
            else if (LengthPercentage.setIfInherit(this, s)) { }
            else
            {
                ibex4.logging.Logger.getLogger().warning("Cannot set property '" + getName() + "' to value '" + s + "'");
            }
        }
    }
}
