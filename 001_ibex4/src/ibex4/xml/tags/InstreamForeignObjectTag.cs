using System;
using System.Collections.Generic;
using System.Text;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects.inline;
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOExternalGraphic node when receiving SVG
/// inside fo:instream-foreign-object. The SVG is read back into a string
/// and registered as an image. </summary>
internal class InstreamForeignObjectTag : Tag {
	/// <summary> Create the node, set its properties and read the SVG content
	/// from the IF, then obtain an image for it. </summary>
	public override void start(RenderingContext rc , XMLContext context ,
                       ExtendedMap<string, string> attrs  ) {
		FOExternalGraphic fi  = new FOExternalGraphic(rc);
		fi.setProperties_ZOrder_Parent(attrs, context, true);

		ObjectWithAttributes block  = context.getContainingBlock();
		if (block == null) {
			ibex4.logging.Logger.getLogger().warning("found an instream-foreign-object not inside a block");
		}

        // Stays -1 when no scaling factor is given or it cannot be read as an integer.
        int increasedWidth = -1;
		if (fi.GetHasProperty(Property.INSTREAM_SVG_SCALING_FACTOR)) {
			try {
		   		increasedWidth = fi.@get(Property.INSTREAM_SVG_SCALING_FACTOR).getInteger(fi);
			}
			catch (Exception) {
				// not handled	
			}
		}
		IntermediateFormat intermediate_format  = rc.getIntermediateFormat();

	
		long offset = context.current_itr.getOffsetOfCurrentElement();	// we are at graphic element on entry
		String svg = readSVGIntoString(intermediate_format, offset);
		
		// The static counter gives each inline SVG a distinct name, e.g. inline-svg-0, then
		// inline-svg-1.
		String name = "inline-svg-" + _uniqueFileNameCounter++;
		LogicalImage img  = rc.getImage(fi, name, svg, increasedWidth);
		// With no image the graphic is not appended, but the SVG content is still skipped below.
		if (img != null) {
			fi.setImage(img);
			img.setLogicalName(name);
			img.setFileName(name);
			appendInlineToCurrentTextDestination(context, fi);
		}
		
		// Moves past the SVG content so its elements are not handled as FO tags.
		context.current_itr.skipRestOfCurrentElement();
	}

	/// <summary> Pop the FOExternalGraphic node off the stack if it is on top. </summary>
	public override void end(RenderingContext rc , XMLContext context  ) {
		// start never pushes the graphic, so end pops only if one is on top.
		if (context.peek() is FOExternalGraphic) context.pop();
	}
	private static long _uniqueFileNameCounter = 0;
	
	
	/// <summary>
	/// Rebuilds the SVG markup from the IF starting at the given offset. The
	/// instream-foreign-object start tag itself is not written.
	/// </summary>
	private String readSVGIntoString(IntermediateFormat iform, long offset) {
		SVGIterator itr  = new SVGIterator(iform, offset, iform.getTempFileFullPath());
		StringBuilder sb  = new StringBuilder();
		int nestLevel = 0;
		String name = null;
		String prefix = null;
		String chars = null;
		
		while(itr.read()) {
			node_type type  = itr.getType();
			switch (type) {
			case node_type.start_element: 	{
				if ("instream-foreign-object".Equals(itr.getName())) break;
				name = itr.getName();
				ExtendedMap<string, string> attrs  = itr.getAttributes();
				sb.Append("<");
				prefix = itr.getPrefix();
				if (!StringHelper.empty(prefix)) {
					sb.Append(prefix).Append(":");
				}
				sb.Append(name);
				if ("svg".Equals(name)) nestLevel++;
				if ("svg".Equals(name)) {
					// A prefixed svg element without its own xmlns declaration gets the in-scope
					// URI added, so the string carries its namespace. If no URI is known nothing
					// is added.
					if (!StringHelper.empty(prefix)) {
						String att  = "xmlns:" + prefix;
						if (attrs != null && attrs.ContainsKey(att)) {
							// already declared
						}
						else {
							// add the in scope declaration
							String uri  = iform.getURIForNamespacePrefix(prefix);
							if (uri != null) {
								attrs[att] = uri;
							}
						}
					}
				}
				if (attrs == null || attrs.empty()) {
					sb.Append(">");
				}
				else  {
					foreach (KeyValuePair<String, String> pair in attrs) {
						sb.Append(" ").Append(pair.Key).Append("=").
							Append("\"").Append(pair.Value).Append("\"");
					}
					sb.Append(">");
				}
			}
				break;
			case node_type.characters: {
				chars = itr.getCharacters();
				// Text is escaped again before writing, so any & < > in it do not break the
				// rebuilt markup.
				chars = escapeAmpersands(chars);
				sb.Append(chars);
				}
				break;
			case node_type.end_element: {
				prefix = itr.getPrefix();
				sb.Append("</");
				if (!StringHelper.empty(prefix)) {
					sb.Append(prefix).Append(":");
				}
				sb.Append(itr.getName()).Append(">");
				if ("svg".Equals(itr.getName())) {
					if (nestLevel == 0) {
						itr.setFinished(true);
					}
					else {
						nestLevel--;
					}
				}
			}
				break;
			}
		}
		return sb.ToString();
	}
	
	/// <summary> Escape every ampersand and angle bracket in the given text
	/// so it can be written back as XML character data. </summary>
	/// <param name="xml">   to scan </param>
	/// <returns> the escaped XML </returns>
	private String escapeAmpersands(String xml) {
		// Null or empty text is returned as is. For example "a<b & c" becomes "a&lt;b &amp; c".
		if (StringHelper.empty(xml)) return xml;
		StringBuilder sb  = new StringBuilder();
		for (int i  = 0; i < xml.Length; i++) {
			char c  = xml[i];
			if (c == '&') {
				sb.Append("&amp;");
			}
			else if (c == '<') {
				sb.Append("&lt;");
			}
			else if (c == '>') {
				sb.Append("&gt;");
			}
			else {
				sb.Append(c);
			}
		}
		return sb.ToString();
	}
	
}
}
