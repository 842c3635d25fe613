/*
 * Builds the list-item node and attaches it to the nearest enclosing FOListBlock. In strict mode,
 * an item that lacks a label or a body is rejected when the item ends.
 */
using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags {
/// <summary> The tag to construct an FOListItem node from the XML. </summary>
internal class ListItemTag : AbstractBlockTag {
	protected override BlockLevelNode makeBlock(RenderingContext rc , XMLContext context ,
                                    ExtendedMap<string, string> attrs  ) {
		return new FOListItem(rc);
	}

	public override void attachChildObjectToParent(XMLContext context , BlockLevelNode block  ) {
	    // The search climbs past non-list ancestors; if there is no FOListBlock above, the item is
	    // added to no list.
	    for (ObjectWithAttributes owa  = block.getParent(); owa != null; owa = owa.getParent()) {
		    if (owa is FOListBlock) {
			    ((FOListBlock)owa).add((FOListItem)block);
			    return;
		    }
		}
	}

	protected override void preEnd(RenderingContext rc , XMLContext context , BlockLevelNode block  ) {
		// Outside strict mode, a missing label or body is allowed. By the time the item ends, its
		// nested label and body tags have had their chance to register through setLabel and
		// setBody.
		if (rc.Settings.Strict) {
			if (block is FOListItem) {
				FOListItem fm  = (FOListItem)block;
				if (fm.getLabel() == null) {
					throw new IbexException("list-item at " + fm.getXMLLocation() +
						" must have a list-item-label");
				}
				if (fm.getBody() == null) {
					throw new IbexException("list-item at " + fm.getXMLLocation() +
						" must have a list-item-body");
				}
			}
		}
		// Base preEnd runs only after both checks pass, because a thrown exception skips it.
		base.preEnd(rc, context, block);
	}

}
}
