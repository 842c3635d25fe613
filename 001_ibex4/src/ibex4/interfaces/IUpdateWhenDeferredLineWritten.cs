/*
 * Lets an object mark that it has dynamic content, then refresh that content against a rendering
 * context.
 */
using ibex4.renderer;

namespace ibex4.interfaces
{
	internal interface IUpdateWhenDeferredLineWritten
	{
		void setHasDynamicContent(bool arg);
		void updateDynamicContent(RenderingContext rc);
	}
}
