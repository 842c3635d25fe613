/*
 * Abstract base for collapsed-border resolvers, declaring collapse over a list of rows at a given
 * row index with header, footer and first/last body flags.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;

namespace ibex4.utils.borderresolvers
{
    internal abstract class CollapsedBorderResolver
    {
        public abstract void collapse(ExtendedList<FOTableRow> rows, int row_index, FOTableHeader header, FOTableFooter footer, bool is_first_body, bool is_last_body);
    }
}
