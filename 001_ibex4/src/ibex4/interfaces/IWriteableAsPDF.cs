/*
 * Lets an object write itself as PDF through a rendering context.
 */
using ibex4.renderer;

namespace ibex4.interfaces
{
	internal interface IWriteableAsPDF
	{
		void writeAsPDF(RenderingContext rc);
	}
}
