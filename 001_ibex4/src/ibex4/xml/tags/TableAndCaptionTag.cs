/*
 * Chooses the table-and-caption subclass from the raw caption-side attribute, so caption placement
 * is fixed when the node is created.
 */
using System;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tableandcaption;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct FOTableAndCaption node from the XML. </summary>
internal class TableAndCaptionTag : AbstractBlockTag {
	protected override BlockLevelNode makeBlock(RenderingContext rc , XMLContext context ,
                                    ExtendedMap<string, string> attrs  ) {
        // Before is the default. It applies when attrs is null, when the attribute is absent, and
        // for any other value; for example, caption-side='top' yields FOTableAndCaption_Before.
        String captionSide  = "before";
        if (attrs != null && attrs.ContainsKey("caption-side")) {
        	captionSide = attrs.get("caption-side");
        }
        if ("start".Equals(captionSide)) {
			return new FOTableAndCaption_Start(rc);
		}
		else if ("end".Equals(captionSide)) {
			return new FOTableAndCaption_End(rc);
		}
		else if ("after".Equals(captionSide)) {
			return new FOTableAndCaption_After(rc);
		}
		else {
			return new FOTableAndCaption_Before(rc);
		}
	}

}
}
