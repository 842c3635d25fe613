/*
 * A formatting object with no behaviour of its own beyond its base class.
 */
namespace ibex4.formattingobjects{
    using ibex4.properties;
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.exceptions;
	using ibex4.logging;

	class FOPageSequenceWrapper : FormattingObject{
		public FOPageSequenceWrapper(RenderingContext rc) : base (rc){
		}
	}
}
