/*
 * Block-level index-range start node that lays out as a plain FOBlock but hands PDF output to the
 * shared IndexRangeBeginWriter, and stays this type when copied through createObjectOfSameClass.
 */
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.formattingobjects;
using ibex4.destinations.pdf.writers;

namespace ibex4.formattingobjects
{

	internal class FOIndexRangeBegin_BlockLevel : FOBlock, IPDFWritable
	{
		public FOIndexRangeBegin_BlockLevel(RenderingContext rc)
			: base(rc)
		{
		}

		public override IPDFWriter getWriter()
		{
			return IndexRangeBeginWriter.instance();
		}

		public override FOBlock createObjectOfSameClass(RenderingContext rc)
		{
			return new FOIndexRangeBegin_BlockLevel(rc);
		}
	}
}
