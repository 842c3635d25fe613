using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.interfaces
{
	/// <summary>
	/// There are two sorts of floats: 
	/// 
	/// 1: Those anchored in a particular location on the page, and
	/// 
	/// 2: Those anchored before the current paragraph.
	/// 
	/// This corresponds to 'interfaces/IUpdateWhenDeferredLineWritten.cs'
	/// and 'interfaces/IHasReference.cs' which specify the later type
	/// of floats.
	/// </summary>
	internal interface IFloatAnchor
	{
		/// <summary>
		/// Called during formatting so that the system makes a link from the float to the anchoring location.
		/// </summary>
		void setFloat(FOFloatBase flot);

		/// <summary>
		/// Gets the associated float.
		/// </summary>
		FOFloatBase getFloat();

		bool getIsPlaced();
	}
}
