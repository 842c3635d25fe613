/*
 * Block-level index-range end node that lays out as a plain FOBlock but hands PDF output to the
 * shared IndexRangeEndWriter.
 */
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.formattingobjects;
using ibex4.destinations.pdf.writers;

namespace ibex4.formattingobjects
{

	internal class FOIndexRangeEnd_BlockLevel : FOBlock, IPDFWritable
	{
		public FOIndexRangeEnd_BlockLevel(RenderingContext rc)
			: base(rc)
		{
		}

		public override IPDFWriter getWriter()
		{
			return IndexRangeEndWriter.instance();
		}
	}
}
