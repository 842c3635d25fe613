namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Writes an a element as a group of its children (a PDF has no SVG link target here).
	/// </summary>
	internal class ANodeWriter : GNodeWriter
	{
		public ANodeWriter() : base() { }
	}
}
