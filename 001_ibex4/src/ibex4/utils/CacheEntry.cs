/*
 * Plain record of a string field, an int value and a parent object.
 */
using ibex4.logical;

namespace ibex4.utils
{
    class CacheEntry
    {
        public string field;
        public int value;
        public ObjectWithAttributes parent;
    }
}
