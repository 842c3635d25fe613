using System;
using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;
using ibex4.bidi;
using ibex4.formattingobjects.inline;
using ibex4.constants;

namespace ibex4.xml.tags
{
  /// <summary>
  /// Adds Unicode bidi control characters around the content of an FOInline, based on its
  /// unicode-bidi and direction properties.
  /// </summary>
  abstract class TagWithBidiFunctions : Tag
  {
        /** Appends the text corresponding to a unicodebidi and direction property onto
         the pcdata text stream.

         This method is wordy, but appends "from scratch" so you can find out why
         things don't work better.

         @param context the current context
        */
        protected void insertBidiStartCharacters(RenderingContext rc, XMLContext context, FOInline node)
        {
            //name = "xml:lang" value = "en-US" | name = "unicodebidi" value = "bidi-override" | name = "direction" value = "rtl
            string unicodebidi = node.get(Ids.UNICODE_BIDI).getSpecifiedWithUnits();
           string direction = node.get(Ids.DIRECTION).getSpecifiedWithUnits();

            // "normal" adds nothing. So does any other unicode-bidi value, and any direction other
            // than ltr or rtl.
            if ("normal".Equals(unicodebidi))
            {
                // nothing to do, moving on

            }
            else
            {

                // note: LRE and RLE for embed
                // note: LRO and RLO for bidi-override
                 PCDATA_BidiControlCode node2 = new PCDATA_BidiControlCode(rc);
                 BidiTypeResolver resolver = rc.getBidiTypeResolver();

                bool addNode2 = false;
                 // embed uses LRE (U+202A) or RLE (U+202B). bidi-override uses LRO (U+202D) or RLO
                 // (U+202E).
                 if ("embed".Equals(unicodebidi))
                 {
                    if ("ltr".Equals(direction))
                    {
                        node2.appendCharacter('\u202A', resolver.getType('\u202A'));
                        addNode2 = true;
                    }
                    else if ("rtl".Equals(direction))
                    {
                        node2.appendCharacter('\u202B', resolver);
                        addNode2 = true;
                    }
                }
                 else if ("bidi-override".Equals(unicodebidi))
                 {
                    if ("ltr".Equals(direction))
                    {
                        node2.appendCharacter('\u202D', resolver);
                        addNode2 = true;
                    }
                    else if ("rtl".Equals(direction))
                    {
                        node2.appendCharacter('\u202E', resolver);
                        addNode2 = true;
                    }
                }

                // The control node is appended only when a character was added. It is parented to
                // the inline it opens.
                if (addNode2)
                {
                    node2.setParent(node);
                    appendInlineToCurrentTextDestination(context, node2);
                }
            }
        }

        /** insert an end method for the FOInline if really necessary
        */
        protected void insertBidiEndCharacters(RenderingContext rc, XMLContext context, FOInline node)
        {



            string unicodebidi = node.get(Ids.UNICODE_BIDI).getSpecifiedWithUnits();
            // One PDF (U+202C) closes either an embedding or an override, so both values get the
            // same closing character.
            if ("embed".Equals(unicodebidi) || "bidi-override".Equals(unicodebidi))
            {
                string direction = node.get(Ids.DIRECTION).getSpecifiedWithUnits();

                 // note: PDF closes both an embed and an override
                PCDATA_BidiControlCode node2 = new PCDATA_BidiControlCode(rc);
                node2.appendCharacter('\u202C', rc.getBidiTypeResolver());
                node2.setParent(node);
                appendInlineToCurrentTextDestination(context, node2);

            }
         }
  }
}
