/*
 * A map from object keys to object values that adds no members of its own.
 */
using ibex4.collections;

namespace ibex4.renderer {
    internal class PendingBlockMap : ExtendedMap<object, object> {
    }
}
