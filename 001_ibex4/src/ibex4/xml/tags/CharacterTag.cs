/*
 * Handles the character element. It creates a character object, appends the first character of its
 * value, adds it to the current text destination and pushes it on the context stack.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class CharacterTag : Tag
	{
		public override void start (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			var character = new FOCharacter (rc);
			character.setProperties_ZOrder_Parent (attrs, context, true);
			string value = character.@get (Ids.CHARACTER).getString (character);
			// An absent or empty value only logs a warning; the object is still appended and
			// pushed, just with no character.
			if (value == null || value.Length == 0) {
				Logger.getLogger ().warning ("A character element at " + character.getXMLLocation () + " has no " + Ids.names [116] + " attribute");
			} else {
				// Only the first UTF-16 unit is used, so a value of "ab" appends just 'a'.
				character.appendCharacter (value [0], rc.getBidiTypeResolver ());
			}
			Tag.appendInlineToCurrentTextDestination (context, character);
			context.push (character);
		}
	}
}
