/*
 * Writes each event of the intermediate format to the logger, so a stream can be inspected. dump
 * calls read until it returns false. Start tags are logged as "<name>", character runs with the
 * prefix "chars:", and end tags as "</name>".
 */
using ibex4.logging;
using ibex4.constants;
using ibex4.collections;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Iterator that writes each element and its text to the log.  
    /// </summary>
    class Dumpiterator : FlowIterator
    {
        public Dumpiterator(IntermediateFormat inter, long offset, string tempFileFullPath): base(inter, offset, tempFileFullPath)
        {
        }

        public void dump()
        {
            // Carries only the name of the most recent tag into its log line; nothing reads it
            // after the loop.
            string last_qualified_name = null;
            while (read())
            {
                ibex4.constants.node_type type = getType();
                // Node types other than start element, characters and end element match no case
                // and are not logged.
                switch (type)
                {
                    case ibex4.constants.node_type.start_element:
                        last_qualified_name = getName();
                        Logger.getLogger().info("<" + last_qualified_name + ">");
                        break;
                    case ibex4.constants.node_type.characters:
                        Logger.getLogger().info("chars:" + getCharacters());
                        break;
                    case ibex4.constants.node_type.end_element:
                        last_qualified_name = getName();
                        Logger.getLogger().info("</" + last_qualified_name + ">");
                        break;
                }
            }
        }
    }
}
