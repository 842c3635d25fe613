using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.logical
{
	/// <summary>
	/// The viewport area of a page: the whole sheet, as large as the page-width and page-height of the
	/// simple-page-master. Its unrotated size is held in <see cref="nonrotateablearea"/>; the page reference
	/// area, inset by the page margins, sits inside it.
	/// </summary>
	internal class PageViewportArea : ObjectWithAttributes
	{
		/// <summary>the width and height of the sheet, which do not change when the content is rotated</summary>
		public NonRotateableArea nonrotateablearea = new NonRotateableArea();

		public PageViewportArea(RenderingContext rc) : base(rc)
		{
		}
	}
}
