using ibex4.logical;
using ibex4.renderer;
namespace ibex4.destinations 
{ 
	/// <summary>
	/// A Destination is an abstract class that can be derived from to implement a
	/// method of presenting a Document in a certain format.
	/// 
	/// Most formats wish perform on the output: 
	/// 1) A partition of the output into chunks of pages
	/// 2) process the chunks as previews
	/// 3) rearrange the chunks for printing
	/// 
	/// Previews are created within each output format.
	/// 
	/// HTML output allows the presentation of previews in one format only
	/// PCL output allows the presentation of previews in format 1 and final in format 3.
	/// PDF allows the presentation of preewies in format 1 and final in format 3.
	/// </summary>
	internal abstract class Destination
	{
		/// <summary>
		/// Set once by the constructor and never reassigned here; derived classes reach it only
		/// through getRC.
		/// </summary>
		private RenderingContext _rc;

		public Destination(RenderingContext rc)
		{
			_rc = rc;
		}

		/// <summary>
		/// Gets the RenderingContext associated with this destination
		/// </summary>
		protected RenderingContext getRC()
		{
			return _rc;
		}	
		
		/// <summary>
		/// Takes a LogicalPage object, and instructs the object that is associated with
		/// the derived class to convert this format into the appropriate output.
		/// </summary>
		/// <param name="page">the LogicalPage to be transformed</param>
		public void addLogicalPage(LogicalPage page)
		{
			// Every page goes through addLogicalPageImpl, so a derived class only has to implement
			// that method to receive pages.
			addLogicalPageImpl(page);
		}
		
		/// <summary>
		/// Dervived classes perform the transfformation from LogicalPage to physical by
		/// implemeneting this method.
		/// </summary>
		/// <param name="page">the LogicalPage to be transformed</param>
		public abstract void addLogicalPageImpl(LogicalPage page);

		/// <summary>
		/// Derived classes override this method if the they have to perform stream closures
		/// and so on as the last document is sent.
		/// </summary>
		public virtual void terminate()
		{
		}
	}
}
