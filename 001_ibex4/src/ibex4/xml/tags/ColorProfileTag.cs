/*
 * Registers a color-profile declaration with the rendering context under its name, accepting only
 * 'rgb' and 'cmyk'. A missing or other name just logs a warning and registers nothing.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class ColorProfileTag : Tag
	{
		public override void start (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			// Read straight from the raw attribute map, before any property resolution.
			string profile_name = attrs.@get ("color-profile-name");
			if (profile_name == null || profile_name.Length == 0) {
				Logger.getLogger ().warning ("found a color-profile with no color-profile-name attribute");
			} else if (!"rgb".Equals (profile_name) && !"cmyk".Equals (profile_name)) {
				Logger.getLogger ().warning ("the only color-profile-name values supported are 'rgb' and 'cmyk'");
			} else {
				var profile = new FOColorProfile (rc);
				profile.createProperties (context, attrs);
				rc.addColorProfile (profile_name, profile);
				// A cmyk profile also switches the whole document to the CMYK colour space.
				if ("cmyk".Equals (profile_name)) {
					context.document.setColorSpaceCMYK ();
				}
			}
		}

		public override void end (RenderingContext rc, XMLContext context)
		{
		}
	}
}
