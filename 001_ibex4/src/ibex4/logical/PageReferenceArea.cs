using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.logical
{
	/// <summary>
	/// The page reference area: the page viewport less the margins of the simple-page-master. It carries
	/// the reference-orientation of the page (its content rotation and origin) and holds the regions of the page.
	/// </summary>
	internal class PageReferenceArea : ObjectWithAttributes, AReferenceArea
	{
		public PageReferenceArea(RenderingContext rc) : base(rc)
		{
		}
	}
}
