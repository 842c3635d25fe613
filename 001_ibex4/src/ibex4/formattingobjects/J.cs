using ibex4.constants;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Property ids under the names the page-master and index code use; each is the id that Ids gives.
	/// </summary>
	internal static class J
	{
		public const short index_class = Ids.INDEX_CLASS;
		public const short index_key = Ids.INDEX_KEY;
		public const short master_reference = Ids.MASTER_REFERENCE;
		public const short maximum_repeats = Ids.MAXIMUM_REPEATS;
		public const short page_position = Ids.PAGE_POSITION;
	}
}
