/*
 * Width measurements for automatic column sizing. BlockWithBlockLevelChildren takes the maximum of
 * longest_word_mps, all_words_mps and both specified widths across its children.
 */
using ibex4.collections;
using ibex4.utils;

namespace ibex4.utils.columnwidthcalcs {
internal class AutoData {
    public int longest_word_mps;
    public int all_words_mps;
    public int minimum_width_specified;
    public int maximum_width;
    public int maximum_width_specified;
    public bool expand;
    public AutoData() {
    }
}
}
