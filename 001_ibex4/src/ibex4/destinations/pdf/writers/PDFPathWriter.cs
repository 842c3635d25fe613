using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Writes a PointPath (a border, rule or clipping outline built from path
	/// components) by adding it to the page as a PDFPath placed with the transform
	/// current when it is written. One shared instance serves every path.
	/// </summary>
	internal class PDFPathWriter : IPDFWriter
	{
		private static readonly PDFPathWriter _instance = new PDFPathWriter();

		private PDFPathWriter()
		{
		}

		public static IPDFWriter instance()
		{
			return _instance;
		}

		public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
		{
			PointPath path = obj as PointPath;
			if (path == null || adapter == null || path.size() == 0)
			{
				return;
			}
			adapter.addObject(tstack.peek(), new PDFPath(path), path.z_index, add_objects);
		}
	}
}
