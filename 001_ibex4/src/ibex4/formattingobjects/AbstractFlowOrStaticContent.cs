/*
 * Abstract base that passes the rendering context to ObjectWithAttributes and requires every
 * subclass to implement the argument-free bool check empty().
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.properties;

namespace ibex4.formattingobjects{
	/// <summary>
	/// base class for FOFlow and FOStaticContent
	/// </summary>
	internal abstract class AbstractFlowOrStaticContent : ObjectWithAttributes  {

		public AbstractFlowOrStaticContent(RenderingContext rc) : base(rc){
		}

		public abstract bool empty();
	}
}
