/*
 * Builds the list-item label node and binds it to its list item. A missing end-indent only draws a
 * warning, since label and body would overlap. attachChildObjectToParent climbs the parent chain
 * to the first FOListItem and sets the label there, warning for each FOListItemBody it passes on
 * the way.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOListItemLabel node from the XML. </summary>
internal class ListItemLabelTag : AbstractBlockTag {

	protected override void checkAttributesAndConfigure(BlockLevelNode block) {
		if (!block.GetHasProperty(Property.END_INDENT)) {
			Logger.getLogger().warning("fo:list-item-label at " + block.getXMLLocation() +
				" has no end-indent attribute, will overlap fo:list-item-body, usually end-indent='label-end()'");
		}
	}

	protected override BlockLevelNode makeBlock(RenderingContext rc , XMLContext context ,
									ExtendedMap<string, string> attrs  ) {
		return new FOListItemLabel(rc);
	}

	public override void attachChildObjectToParent(XMLContext context , BlockLevelNode block  ) {
		ObjectWithAttributes owa  = block.getParent();
		// The loop ends either by returning at the first FOListItem or when the chain runs out, in
		// which case the label is not attached anywhere.
		while (owa != null) {
			if (owa is FOListItem) {
				((FOListItem)owa).setLabel((FOListItemLabel)block);
				return;
			}
			else if (owa is FOListItemBody) {
				Logger.getLogger().warning(context.getXMLLocation() +
				" found an fo:list-item-label contained in an fo:list-item-body, fo:list-item-label should be child of fo:list-item");
				owa = owa.getParent();
			}
			else {
				owa = owa.getParent();
			}
		}
	}

}
}
