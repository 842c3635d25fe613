using ibex4.destinations;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
	/// <summary>
	/// The destination manager of PDF output: it gives each rendering context a
	/// Destination_PDF, which creates the document catalog and adds each finished
	/// logical page to it.
	/// </summary>
	internal class DestinationManager_PDF : DestinationManager
	{
		public DestinationManager_PDF()
		{
		}

		public override Destination getDestination(RenderingContext rc)
		{
			return new Destination_PDF(rc);
		}
	}
}
