/*
 * Lists the header kinds, with undefined fixed at zero. Each later member takes the next value in
 * turn, so inserting a member renumbers every member after it.
 */
namespace ibex4.intermediateformat
{
    internal enum header_type
    {
        undefined = 0,
        page_sequence_wrapper,
        page_sequence,
        flow,
        static_content,
        layout_master_set,
        declarations,
        bookmark_tree,
        marker,
        root,
        javascript,
        pdfa,
        pdfx,
        properties,
        folio_prefix,
        folio_suffix,
        security,
        viewer_preferences,
        attach,
    }
}
