/*
 * Adds no members to PrimitiveDictionary; CIDFontType2 fills its entries.
 */
using ibex4.destinations.pdf.primitives;

namespace ibex4.fonts {
    class CIDSystemInfo : PrimitiveDictionary {
    }
}
