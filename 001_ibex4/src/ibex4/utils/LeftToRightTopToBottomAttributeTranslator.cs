/*
 * Maps a property id to its absolute counterpart through the Ids.lrtb table. A table value of 0
 * means there is no mapping; it is logged as severe and still returned. An id outside the table
 * throws from the array index.
 */
using ibex4.logging;

namespace ibex4.utils
{
    /// <summary>
    /// Used to find the ids for an attribute translator
    /// </summary>
    internal class LeftToRightTopToBottomAttributeTranslator
    {
        private LeftToRightTopToBottomAttributeTranslator()
        {
        }

        public static short findAbsoluteId(short id)
        {
            short new_id = constants.Ids.lrtb[id];
            if (new_id == 0)
            {
                Logger.getLogger().severe("No absolute id for property '" + constants.Ids.names[id] + "'");
            }

            return new_id;
        }
    }
}
