namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// This NodeWriter is responsible for writing the node objects of type
	/// DescNode.
	/// </summary>
	internal class DescNodeWriter : NullNodeWriter
	{
		/// <summary>
		/// Adds nothing to NullNodeWriter, so desc content is never drawn.
		/// </summary>
		public DescNodeWriter()
			: base() { }
	}
}
