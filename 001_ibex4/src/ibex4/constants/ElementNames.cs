namespace ibex4.constants
{
    /// <summary>
    /// Constants listing valid XSL-FO element names.
    /// </summary>
    internal class ElementNames
    {
        /// <summary>
        /// Values are XSL-FO local names with no namespace prefix. Compare them with an element's
        /// local name, not a prefixed name such as fo:block.
        /// </summary>
        public const string BLOCK = "block";

        public const string BLOCK_CONTAINER = "block-container";

        /// <summary>
        /// Basic cross-reference for on-screen (in-line descendant) or off-screen (internal or external resource) presentation.
        /// </summary>
        public const string BASIC_LINK = "basic-link";

        /// <summary>
        /// Start range of formatted text/page numbers ( for back-of-book indexes/ tables of contents, etc. ).
        /// </summary>
        public const string BEGIN_INDEX_RANGE = "begin-index-range";

        /// <summary>
        /// Nested (change of) bidirectional formatting, overriding bi-directional reordering or text formatting.
        /// </summary>
        public const string BIDI_OVERRIDE = "bidi-override";

        public const string BOOKMARK = "bookmark";

        public const string BOOKMARK_TREE = "bookmark-tree";

        /// <summary>
        /// Text for a given bookmark.
        /// </summary>
        public const string BOOKMARK_TITLE = "bookmark-title";

        /// <summary>
        /// Valid only inside repeatable-page-master-alternatives, where each reference carries
        /// conditions that decide which page master is used.
        /// </summary>
        public const string CONDITIONAL_PAGE_MASTER_REFERENCE = "conditional-page-master-reference";

        public const string CHARACTER = "character";

        /// <summary>
        /// XSL-FO color-profile.
        /// </summary>
        public const string COLOR_PROFILE = "color-profile";

        /// <summary>
        /// Beginning of a change bar.
        /// </summary>
        public const string CHANGE_BAR_BEGIN = "change-bar-begin";

        /// <summary>
        /// End of a change bar.
        /// </summary>
        public const string CHANGE_BAR_END = "change-bar-end";

        /// <summary>
        /// Optional list of color profiles to be used.
        /// </summary>
        public const string DECLARATIONS = "declarations";

        /// <summary>
        /// Referenced external object image, embedded graphics format image.
        /// </summary>
        public const string EXTERNAL_GRAPHIC = "external-graphic";

        /// <summary>
        ///  End range of formatted text/page numbers ( for back-of-book indexes/ tables of contents, etc.).
        /// </summary>
        public const string END_INDEX_RANGE = "end-index-range";

        public const string EXTENSION_REGION_START = "extension-region-start";

        public const string EXTENSION_REGION_END = "extension-region-end";

        /// <summary>
        /// A page-sequence has one flow for its main content. The static-content below repeats on
        /// each page in a named region.
        /// </summary>
        public const string FLOW = "flow";
        public const string FOOTNOTE = "footnote";
        /// <summary>
        /// A footnote holds an inline anchor followed by one footnote-body.
        /// </summary>
        public const string FOOTNOTE_BODY = "footnote-body";

        /// <summary>
        /// A graphic, or block that can be translated up to the top of the page.
        /// </summary>
        public const string FLOAT = "float";

        /// <summary>
        /// Maps flow elements to generic layouts.
        /// </summary>
        public const string FLOW_MAP = "flow-map";

        /// <summary>
        /// flow-assignment, flow-source-list and flow-target-list are children of flow-map and tie
        /// named flows to named regions.
        /// </summary>
        public const string FLOW_ASSIGNMENT = "flow-assignment";

        public const string FLOW_SOURCE_LIST = "flow-source-list";

        public const string FLOW_TARGET_LIST = "flow-target-list";

        public const string FLOW_NAME_SPECIFIER = "flow-name-specifier";
        public const string FOLIO_PREFIX = "folio-prefix";
        public const string FOLIO_SUFFIX = "folio-suffix";

        /// <summary>
        /// Provides a name for a region element.
        /// </summary>
        public const string REGION_NAME_SPECIFIER = "region-name-specifier";

        public const string INLINE = "inline";

        public const string INLINE_CONTAINER = "inline-container";

        /// <summary>
        /// Set of character properties applicable to the initial-letter formatting.
        /// </summary>
        public const string INITIAL_PROPERTY_SET = "initial-property-set";

        /// <summary>
        /// Holds non-FO XML, such as SVG, inline in the document.
        /// </summary>
        public const string INSTREAM_FOREIGN_OBJECT = "instream-foreign-object";

        public const string LAYOUT_MASTER_SET = "layout-master-set";

        /// <summary>
        /// List
        /// </summary>
        public const string LIST_BLOCK = "list-block";

        /// <summary>
        /// Item of a list.
        /// </summary>
        public const string LIST_ITEM = "list-item";
        /// <summary>
        /// A list-item holds one list-item-label followed by one list-item-body.
        /// </summary>
        public const string LIST_ITEM_LABEL = "list-item-label";
        public const string LIST_ITEM_BODY = "list-item-body";
        public const string LEADER = "leader";
        public const string MARKER = "marker";
        /// <summary>
        /// multi-switch holds multi-case children and multi-toggle switches between them.
        /// multi-properties holds multi-property-set children.
        /// </summary>
        public const string MULTI_TOGGLE = "multi-toggle";
        public const string MULTI_SWITCH = "multi-switch";
        public const string MULTI_PROPERTIES = "multi-properties";
        public const string MULTI_PROPERTY_SET = "multi-property-set";
        public const string MULTI_CASE = "multi-case";
        /// <summary>
        /// INDEX_RANGE_BEGIN and BEGIN_INDEX_RANGE are different strings with the words in a
        /// different order, so they never compare equal.
        /// </summary>
        public const string INDEX_PAGE_CITATION_LIST = "index-page-citation-list";
        public const string INDEX_KEY_REFERENCE = "index-key-reference";
        public const string INDEX_PAGE_NUMBER_PREFIX = "index-page-number-prefix";
        public const string INDEX_PAGE_NUMBER_SUFFIX = "index-page-number-suffix";
        public const string INDEX_PAGE_CITATION_LIST_SEPARATOR = "index-page-citation-list-separator";
        public const string INDEX_PAGE_CITATION_RANGE_SEPARATOR = "index-page-citation-range-separator";
        public const string INDEX_RANGE_BEGIN = "index-range-begin";
        public const string INDEX_RANGE_END = "index-range-end";

        public const string PAGE_SEQUENCE = "page-sequence";

        public const string PAGE_SEQUENCE_WRAPPER = "page-sequence-wrapper";

        /// <summary>
        /// A page-sequence-master picks a page master for each page through the single, repeatable
        /// and alternatives references below.
        /// </summary>
        public const string PAGE_SEQUENCE_MASTER = "page-sequence-master";

        public const string PAGE_NUMBER = "page-number";

        public const string PAGE_NUMBER_CITATION = "page-number-citation";

        public const string PAGE_NUMBER_CITATION_LAST = "page-number-citation-last";

        /// <summary>
        /// These are the five regions of a simple-page-master. Only region-body is required there.
        /// </summary>
        public const string REGION_BODY = "region-body";

        public const string REGION_BEFORE = "region-before";

        public const string REGION_AFTER = "region-after";

        public const string REGION_START = "region-start";

        public const string REGION_END = "region-end";

        /// <summary>
        /// Copies marker content into static-content. Its boundary and position values are in
        /// MarkerBoundaries and MarkerPositions.
        /// </summary>
        public const string RETRIEVE_MARKER = "retrieve-marker";

        /// <summary>
        /// Used in table headers and footers. Its position values are in TableMarkerPositions.
        /// </summary>
        public const string RETRIEVE_TABLE_MARKER = "retrieve-table-marker";

        public const string REPEATABLE_PAGE_MASTER_REFERENCE = "repeatable-page-master-reference";

        public const string REPEATABLE_PAGE_MASTER_ALTERNATIVES = "repeatable-page-master-alternatives";

        /// <summary>
        /// Document element name for XSL.
        /// </summary>
        public const string ROOT = "root";

        public const string SIMPLE_PAGE_MASTER = "simple-page-master";

        public const string SINGLE_PAGE_MASTER_REFERENCE = "single-page-master-reference";

        public const string SCALING_VALUE_CITATION = "scaling-value-citation";

        public const string STATIC_CONTENT = "static-content";

        public const string TABLE = "table";

        public const string TABLE_FOOTER = "table-footer";

        public const string TABLE_HEADER = "table-header";

        public const string TABLE_BODY = "table-body";

        public const string TABLE_CELL = "table-cell";

        public const string TABLE_ROW = "table-row";

        public const string TABLE_COLUMN = "table-column";

        /// <summary>
        /// Caption for a table.
        /// </summary>
        public const string TABLE_CAPTION = "table-caption";

        /// <summary>
        /// Element which groups table-caption and table.
        /// </summary>
        public const string TABLE_AND_CAPTION = "table-and-caption";

        /// <summary>
        /// Same string as AttributeNames.INFOTITLE. Only the context of element or attribute tells
        /// them apart.
        /// </summary>
        public const string TITLE = "title";

        public const string WRAPPER = "wrapper";
    }
}
