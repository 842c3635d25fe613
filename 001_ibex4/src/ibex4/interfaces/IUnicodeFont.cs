using ibex4.destinations.pdf;
using ibex4.formattingobjects.inline;
using ibex4.logging;

namespace ibex4.interfaces
{
	/// <summary>
	/// This is used on the way into the PDF file, where values need to be
	/// translated from the 'subset' coordinates to the 'true unicode' coordinates.
	/// </summary>
	internal interface IUnicodeFont
    {
        int translate(Letter letter);
		void  subset(ObjectNumberer on);
    }
}
