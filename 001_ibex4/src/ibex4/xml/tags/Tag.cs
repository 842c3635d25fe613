/*
 * Base for XML element handlers: each subclass supplies start, and end by default pops one entry
 * from the XMLContext. appendInlineToCurrentTextDestination attaches an inline node to the
 * innermost open text destination, or to the destination above an open footnote. It also glues the
 * node to a preceding PCDATA whose getEndsWithNBPS is true.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.xml.tags
{
    internal abstract class Tag
    {
        public abstract void start(RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs);

        public virtual void end(RenderingContext rc, XMLContext context)
        {
            // An override that replaces end must pop the context itself or call base.end.
            context.pop();
        }

        /// <summary>
        /// add an inline level node to the text destination that is currently open
        /// </summary>
        /// <param name="context">parsing context</param>
        /// <param name="inline">node to append</param>
        public static void appendInlineToCurrentTextDestination(XMLContext context, InlineLevelNode inline)
        {
            ITextDestination destination = context.peekTextDestination();
            if (destination == null)
            {
                ObjectWithAttributes current = context.peek();
                // With a footnote on top of the context, the footnote is marked as having an
                // anchor and the inline is parented to the destination above it.
                if (current is FOFootnote footnote)
                {
                    footnote.setAnchorExists(true);
                    destination = context.getTextDestinationAbove(current);
                    inline.setParent((ObjectWithAttributes)destination);
                }
            }
            if (destination == null)
            {
                // If no destination is found, only a warning is logged and the inline is not
                // added.
                Logger.getLogger().warning("found inline level element at " + inline.getXMLLocation() + " not contained in valid parent");
            }
            else
            {
                BlockOrInlineLevelNode last = (BlockOrInlineLevelNode)destination.getLastChild();
                if (last is PCDATA pcdata)
                {
                    if (pcdata.getEndsWithNBPS())
                    {
                        // An explicit keep-with-previous on the inline takes precedence. Otherwise
                        // all three components are forced to always, so no break can separate the
                        // inline from the preceding text.
                        if (!inline.GetHasProperty(Ids.KEEP_WITH_PREVIOUS))
                        {
                            inline.createCompoundProperty("keep-with-previous.within-line", "always");
                            inline.createCompoundProperty("keep-with-previous.within-column", "always");
                            inline.createCompoundProperty("keep-with-previous.within-page", "always");
                        }
                    }
                }
                destination.push_back(inline);
            }
        }
    }
}
