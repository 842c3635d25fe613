/*
 * Handles the start of an fo:color-profile element. It reads the color-profile-name attribute and
 * logs a warning when the name is missing, empty, or anything other than rgb or cmyk. It then
 * builds an FOColorProfile from the attributes, registers it with the rendering context's
 * declarations under that name, switches the document to CMYK for cmyk, and pushes the profile on
 * the context stack.
 */
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.reading.declarations {
	class ColorProfileEventHandler : XMLEventHandler {
		public override void OnStart(RenderingContext rc, XMLEvent evnt) {
			string color_profile_name = null;
			if (evnt.attrs == null) {
				Logger.getLogger().warning("found an fo:color-profile with no color-profile-name attribute");
			} else {
				color_profile_name = evnt.attrs["color-profile-name"];
				if (color_profile_name == null || color_profile_name.Length == 0) {
					Logger.getLogger().warning("found an fo:color-profile with no color-profile-name attribute");
				}
				// A null or empty name also fails both comparisons, so it logs this second warning
				// as well.
				if (!"rgb".Equals(color_profile_name) && !"cmyk".Equals(color_profile_name)) {
					Logger.getLogger().warning("the only color-profile-name values supported are 'rgb' and 'cmyk'");
				}
			}
			var d = new FOColorProfile(rc);
			d.createProperties(evnt.context, evnt.attrs);
			Declarations declarations = rc.getDeclarations();
			if (declarations == null) {
				Logger.getLogger().info("found a fo:color-profile element but parent is not a fo:declarations element");
			} else {
				declarations.addColorProfile(color_profile_name, d);
			}

			if ("cmyk".Equals(color_profile_name)) {
				rc.getDocument().setColorSpaceCMYK();
			}

			evnt.context.push(d);
		}
	}
}
