/*
 * Caches one RegexWrapper per pattern string inside each factory instance. Repeated make calls
 * with the same pattern return the same object, and cache entries are never removed.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;

namespace ibex4.regularex
{
    using ibex4.collections;

    internal class RegexWrapperFactory
    {
        public RegexWrapper make(string pattern)
        {
            RegexWrapper regex = null;

            if (_patterns.ContainsKey(pattern))
            {
                // The stored value is cast back, because the map is typed object to object.
                regex = (RegexWrapper)_patterns.getObject(pattern);
            }
            else
            {
                regex = new RegexWrapper(pattern);
                _patterns.setObject(pattern, regex);
            }

            return regex;
        }

        private ExtendedMap<object, object> _patterns = new ExtendedMap<object, object>();
    }
}
