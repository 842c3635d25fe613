/*
 * Pairs a float value with its units, so one length is held together as a single value.
 */
using ibex4.parser2;

using ibex4.constants;
using ibex4.parser;

namespace ibex4.properties
{
    internal struct Len
    {
        public eUnits units;
        public float value;
    }
}
