using ibex4.svg.nodes;


namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// This NodeWriter is responsible for writing the node objects of type
	/// TitleNode.
	/// </summary>
	internal class TitleNodeWriter : NullNodeWriter
	{
		/// <summary>
		/// Adds nothing to NullNodeWriter, so title content is never drawn.
		/// </summary>
		public TitleNodeWriter()
			:base() { }
	}
}
