using ibex4.constants;

namespace ibex4.renderer
{
	/// <summary>
	/// Ids of the document-information properties that Renderer writes into the PDF Info dictionary.
	/// </summary>
	internal static class Defs
	{
		public const short SUBJECT = Ids.SUBJECT;
		public const short AUTHOR = Ids.AUTHOR;
		public const short TITLE = Ids.TITLE;
		public const short CREATOR = Ids.CREATOR;
		public const short KEYWORDS = Ids.KEYWORDS;
	}
}
