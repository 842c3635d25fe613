/*
 * Builds the table caption node and registers it as the caption of the nearest enclosing
 * FOTableAndCaption.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tableandcaption;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct FOTableCaption node from the XML. </summary>
internal class TableCaptionTag : AbstractBlockTag {
	protected override BlockLevelNode makeBlock(RenderingContext rc , XMLContext context ,
                                    ExtendedMap<string, string> attrs  ) {
		return new FOTableCaption(rc);
	}

	public override void attachChildObjectToParent(XMLContext context , BlockLevelNode block  ) {
		// Ancestors are searched upward past intermediate nodes. Only the nearest
		// FOTableAndCaption receives the caption, and with none above, the caption is not
		// attached.
		for (ObjectWithAttributes owa  = block.getParent(); owa != null; owa = owa.getParent()) {
			if (owa is FOTableAndCaption) {
				((FOTableAndCaption)owa).setCaption((FOTableCaption)block);
				return;
			}
		}
	}

}
}
