/*
 * Strips a trailing unit of measure from a length or percentage string and returns the numeric
 * text.
 */
using ibex4.renderer;
using ibex4.parser2;
using ibex4.logical;
using System;

namespace ibex4.utils.helpers
{
	/// <summary>
	/// <para>Utilities related to Unit-of-Measure properties.</para>
	/// </summary>
	internal abstract class UnitHelper
	{
        public static string removeUnits(string value) 
        {
            // Empty input is returned exactly as given.
            if ( StringHelper.empty(value) )
            {
                return value;
            }

            // Every unit tested here is two letters, so one two-character cut serves them all:
            // 12.5mm gives 12.5. A trailing percent sign drops one character, and text with
            // neither, such as auto, comes back unchanged.
            if ( value.EndsWith("cm") 
                || value.EndsWith("em")
                || value.EndsWith("in")
                || value.EndsWith("mm")
                || value.EndsWith("pc")
                || value.EndsWith("pt")
                || value.EndsWith("px") )
            {
                return value.Substring(0, value.Length - "pt".Length );
            }
            else if ( value.EndsWith("%") )
            {
                return value.Substring(0, value.Length - 1 );
            }
            else
            {
                return value;
            }
        }

        
    }
}
