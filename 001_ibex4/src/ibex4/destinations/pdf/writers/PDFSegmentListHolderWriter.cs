using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.utils;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Writes the graphic segments (border and background paths, filled rectangles,
	/// leader rules) that a SegmentListWrapper holds, each with its own writer and
	/// in the transform current when the wrapper is written.
	/// </summary>
	internal class PDFSegmentListHolderWriter : IPDFWriter
	{
		public PDFSegmentListHolderWriter()
		{
		}

		public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
		{
			SegmentListWrapper wrapper = obj as SegmentListWrapper;
			if (SegmentListWrapper.empty(wrapper) || adapter == null)
			{
				return;
			}
			foreach (object segment in wrapper.getSegments())
			{
				if (segment is IPDFWritable)
				{
					IPDFWriter writer = ((IPDFWritable)segment).getWriter();
					if (writer != null)
					{
						writer.write(adapter, stack, tstack, segment, add_objects, pass_type);
					}
				}
			}
		}
	}
}
