using ibex4.collections;
using ibex4.logging;
using ibex4.svg.nodes;
using ibex4.renderer;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// This NodeWriter writes nothing; it is used for nodes which
	/// produce no output.
	/// </summary>
	internal class NullNodeWriter : NodeWriter
	{
		/// <summary>
		/// Intentionally empty, whatever the z-index or pass, so nodes given this writer produce no
		/// output.
		/// </summary>
		public override void write(SvgRenderer r,Node node,int z_index, bool first_pass)
		{
			// do nothing
		}

	}
}
