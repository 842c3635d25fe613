using ibex4.pdf;

namespace ibex4.fonts.truetype.tables
{
    internal class Table
    {
    }
}
