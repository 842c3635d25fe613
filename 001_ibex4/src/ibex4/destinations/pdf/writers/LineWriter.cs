using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Writes a formatted line: it moves to the line's allocation rectangle inside
	/// the containing block's content, then to the line's content (after the text-indent
	/// and the side floats that intrude into the line) and writes each word, space, marker, leader or
	/// inline graphic of the line with its own writer. The words' offsets are relative
	/// to the line, so all the text runs of one line share the line's transform.
	/// A line holding words that can only be resolved later (such as a citation of
	/// the last page number) is not written now: the page gets a reference to a form
	/// XObject at the line's place, and the line is laid out again and written into
	/// that XObject at the end of the document.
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
			// the words are placed in the line's content, which starts after the text-indent
			tstack.push(TransformationHelper.makeContentTransform(tstack, line));
			if (add_objects && !line.getIsDeferred() && line.getContainsDeferringWords())
			{
				writeDeferred(adapter, tstack, line, add_objects);
			}
			else
			{
				WriterFactory.writeEnumerable(adapter, stack, tstack, line, add_objects, pass_type);
			}
			tstack.pop();
			tstack.pop();
		}

		/// <summary>
		/// places a reference to the line's XObject at the line's place on the page and
		/// hands the line to the catalog to be written at the end of the document
		/// </summary>
		private void writeDeferred(WriterAdapter adapter, TransformationStack tstack, FOLine line, bool add_objects)
		{
			RenderingContext rc = adapter.getRC();
			int logical_page_number = 0;
			LogicalPage page = rc.getLogicalPage();
			if (page != null)
			{
				logical_page_number = page.getPageNumberLogical();
			}
			PDFDeferredLine deferred = new PDFDeferredLine(line, new Transform(tstack.peek()), logical_page_number, line.allocation_ipd);
			deferred.setObjectNumber(rc.getNext());
			deferred.setIsLastLineInPara(line.getIsLastLineInPara());
			new PDFDeferredLineWriter().write(adapter, tstack, deferred, add_objects);
		}
	}
}
