/*
 * A list of pending rowspans. Clone clones each entry, giving new entries that share the original
 * cells; empty treats a null list as empty.
 */
using System;

namespace ibex4.formattingobjects.tables
{
    internal sealed class PendingRowspanList: ExtendedList<PendingRowspan>, ICloneable
    {
        public static bool empty(PendingRowspanList other)
        {
            return null == other || 0 == other.Count;
        }
        public override Object Clone()
        {
            PendingRowspanList clone = new PendingRowspanList();
            foreach (ICloneable element in this) clone.push_back((PendingRowspan)element.Clone());
            return clone;
        }
    }
}
