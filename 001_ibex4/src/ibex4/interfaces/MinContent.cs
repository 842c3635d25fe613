/*
 * Two public widths passed by reference as an accumulator, for example through
 * getLengthOfLongestLineForTableAutoFormat.
 */
namespace ibex4.interfaces {
internal class MinContent {
    public int minWidth;
    public int contentWidth;
    public MinContent() {
    }
}
}
