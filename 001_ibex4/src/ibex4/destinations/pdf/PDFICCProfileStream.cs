/*
 * Stream dictionary for an ICC profile, created with object number zero.
 */
namespace ibex4.destinations.pdf
{
	internal class PDFICCProfileStream : PDFDictionaryWithStream
	{
		public PDFICCProfileStream() : base(0)
		{
		}
	}
}
