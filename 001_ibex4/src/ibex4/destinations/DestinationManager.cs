using ibex4.renderer;
namespace ibex4.destinations 
{ 
	/// <summary>
	/// Describes the object which is responsible for writing out document(s) in a certain format.
	/// This is an abstract base class.
	/// </summary>
	internal abstract class DestinationManager
	{
		/// <summary>
		/// Gets the Destination for the presentation of the reserved document. This may be composed of multiple
		/// DocumentDestinations if output into a single document consists of writing to multiple internal documents
		/// and then combining these.
		/// </summary>
		public abstract Destination getDestination(RenderingContext rc);
	}
}
