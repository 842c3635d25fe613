/*
 * Builds the list-item body node for the shared block-tag logic and links it to its list item.
 * checkAttributesAndConfigure only warns when start-indent is missing. attachChildObjectToParent
 * walks up the parent chain and stores the body on the first FOListItem it finds, warning first if
 * that item has no label yet.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOListItemBody node from the XML. </summary>
internal class ListItemBodyTag : AbstractBlockTag {
	protected override void checkAttributesAndConfigure(BlockLevelNode block) {
		// A missing start-indent is reported, but the block is kept as built with nothing
		// corrected.
		if (!block.GetHasProperty(Property.START_INDENT)) {
			Logger.getLogger().warning("fo:list-item-body at " + block.getXMLLocation() +
				" has no start-indent attribute, will overlap fo:list-item-label, usually start-indent='body-start()'");
		}
	}

	protected override BlockLevelNode makeBlock(RenderingContext rc , XMLContext context ,
									ExtendedMap<string, string> attrs  ) {
		return new FOListItemBody(rc);
	}

	public override void attachChildObjectToParent(XMLContext context , BlockLevelNode block  ) {
		// Ancestors are searched, not just the direct parent, so a body under intermediate nodes
		// still reaches its item; with no FOListItem above, the body is attached to nothing.
		for (ObjectWithAttributes owa  = block.getParent(); owa != null; owa = owa.getParent()) {
			if (owa is FOListItem) {
				FOListItem fm  = (FOListItem)owa;
				// A null label here means no label was registered on this item before its body
				// arrived.
				if (fm.getLabel() == null) {
	 				Logger.getLogger().warning(context.getXMLLocation() +
	 				" an fo:list-block should contain an fo:list-item-label before the fo:list-item-body, this is a warning only, output will still be correct");
				}
				fm.setBody((FOListItemBody)block);
				return;
			}
		}
	}

}
}
