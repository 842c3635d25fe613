using ibex4.renderer;

namespace ibex4.interfaces
{
	/// <summary>
	/// This is one of the mechanisms by which floats can 
	/// be given references; the reference
	/// is not known until the page asks for it.
	/// </summary>
	internal interface IHasReference
	{
		void getReference(RenderingContext rc);
	}
}
