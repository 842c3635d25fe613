/*
 * Makes the footnote-body block and, instead of attaching it as a normal child, registers it as
 * the body of the nearest enclosing footnote.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class FootnoteBodyTag : AbstractBlockTag
	{
		protected override BlockLevelNode makeBlock (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			return new FOFootnoteBody (rc);
		}

		public override void attachChildObjectToParent (XMLContext context, BlockLevelNode block)
		{
			// Walks up from the block's parent; if no footnote ancestor exists, the body is
			// attached nowhere.
			for (ObjectWithAttributes ancestor = block.getParent (); ancestor != null; ancestor = ancestor.getParent ()) {
				if (ancestor is FOFootnote) {
					var footnote = (FOFootnote)ancestor;
					footnote.setBody ((FOFootnoteBody)block);
					if (block is FOFootnoteBody) {
						block.appendInheritedAttributesUpToFlow ();
					}
					return;
				}
			}
		}
	}
}
