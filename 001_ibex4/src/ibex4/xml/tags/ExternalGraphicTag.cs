/*
 * Handles the external-graphic element. It builds a graphic object, takes an image name from its
 * src property, loads the image through the rendering context and attaches it. When a catalog
 * exists, the image object is written out. The graphic joins the text destination only if an image
 * was found, but it is pushed on the context stack in every case.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.logical;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class ExternalGraphicTag : Tag
	{
		public override void start (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			var graphic = new FOExternalGraphic (rc);
			graphic.setProperties_ZOrder_Parent (attrs, context, true);
			ObjectWithAttributes containing_block = context.getContainingBlock ();
			// A missing containing block is only logged, and processing continues.
			if (containing_block == null) {
				Logger.getLogger ().warning ("found an fo:external-graphic not inside an fo:block");
			}
			string src = graphic.@get (Ids.SRC).getString (graphic);
			if (src == null) {
				string message = "external-graphic element at " + graphic.getXMLLocation () + " has no " + Ids.names [222] + " attribute";
				Logger.getLogger ().warning (message);
			} else {
				// Accepts url(...) with an optional quote that must match at both ends. For
				// url('a.png') group 2 is a.png, while a bare a.png is used as-is.
				RegexWrapper url_regex = rc.getRegexWrapperFactory ().make ("^url\\(\\s*(['|\"]?)(.*)\\1\\s*\\)$");
				string image_name = "";
				if (url_regex.getIsMatch (src)) {
					image_name = url_regex.execute (src).value (0, 2);
				} else {
					image_name = src;
				}
				// -1 means no page was requested. It stays -1 when property 270 is absent or its
				// value cannot be read as an integer.
				int page_index = -1;
				if (graphic.GetHasProperty (270)) {
					try {
						page_index = graphic.@get ((short)270).getInteger (graphic);
					} catch (Exception) {
					}
				}
				ExtendedList<LogicalImage> images = rc.getImage (image_name, graphic, page_index, attrs);
				// Only the first returned image is used; with none, the graphic is still pushed
				// but never added to the text.
				if (images != null && images.Count > 0) {
					LogicalImage image = images.getAt (0);
					graphic.setImage (image);
					image.setLogicalName (image_name);
					image.setFileName (image_name);
					rc.createImageXObjectIfNeeded (image);
					Catalog catalog = rc.getCatalog ();
					if (catalog != null) {
						var written = new ExtendedList<object> ();
						XObject xobject = image.getXObject ();
						if (xobject != null) {
							PageTree.writeUnwrittenImageOrTransparencyGroup (rc, written, xobject);
							PageTree.writeUnwrittenImageOrTransparencyGroup (rc, written, xobject);
							catalog.writeRenderedObjectsAndRememberThem (written);
						}
					}
					Tag.appendInlineToCurrentTextDestination (context, graphic);
				}
			}
			context.push (graphic);
		}
	}
}
