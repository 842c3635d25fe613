using ibex4.constants;

namespace ibex4.logical
{
	/// <summary>
	/// Property ids under the names the index code and Property use; each is the id that Ids gives the property.
	/// </summary>
	internal static class PropertyId
	{
		public const short font_size = Ids.FONT_SIZE;
		public const short REF_INDEX_KEY = Ids.REF_INDEX_KEY;
		// merge-pages-across-index-key-references: merge | leave-separate
		public const short INDEX_KEY_REFERENCE_GROUPING_SEPARATION = Ids.MERGE_PAGES_ACROSS_INDEX_KEY_REFERENCES;
		// merge-sequential-page-numbers: merge | leave-separate
		public const short MERGE_PAGE_NUMBER_CITE_LISTS = Ids.MERGE_SEQUENTIAL_PAGE_NUMBERS;
	}
}
