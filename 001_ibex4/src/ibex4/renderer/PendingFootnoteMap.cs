/*
 * An untyped object-to-object map with no members of its own, kept as a type separate from
 * PendingBlockMap.
 */
using ibex4.collections;

namespace ibex4.renderer {
    internal class PendingFootnoteMap : ExtendedMap<object, object> {
    }
}
