using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// A piece of vector graphics (a path of lines and curves used for borders, rules and
	/// leaders) that carries attributes like any formatting object (colours, z-index) and
	/// knows the writer that turns it into PDF. Segment lists hold these.
	/// </summary>
	internal abstract class GraphicObjectWithAttributes : ObjectWithAttributes, IPDFWritable
	{
		public GraphicObjectWithAttributes(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// The writer that outputs this graphic.
		/// </summary>
		public abstract IPDFWriter getWriter();
	}
}
