/*
 * Title formatting object that adds nothing to its FormattingObject base.
 */
using ibex4.interfaces;
using ibex4.renderer;
namespace ibex4.formattingobjects 
{ 
	internal class FOTitle : FormattingObject
	{
		public FOTitle(RenderingContext rc)
			: base(rc)	{}
	}
}
