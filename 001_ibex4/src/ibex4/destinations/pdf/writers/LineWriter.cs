using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Writes a formatted line: it moves to the line's allocation rectangle inside
	/// the containing block's content and writes each word, space, marker, leader or
	/// inline graphic of the line with its own writer. The words' offsets are relative
	/// to the line, so all the text runs of one line share the line's transform.
	/// </summary>
	internal class LineWriter : IDCollector, IPDFWriter
	{
		private static readonly LineWriter _instance = new LineWriter();

		private LineWriter()
		{
		}

		public static IPDFWriter instance()
		{
			return _instance;
		}

		public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
		{
			FOLine line = obj as FOLine;
			if (line == null || adapter == null)
			{
				return;
			}
			collectIdsAndIndexKeys(adapter, stack, tstack, line, add_objects);
			if (line.size() == 0)
			{
				return;
			}
			tstack.push(TransformationHelper.makeAllocationTransform(tstack, line));
			WriterFactory.writeEnumerable(adapter, stack, tstack, line, add_objects, pass_type);
			tstack.pop();
		}
	}
}
