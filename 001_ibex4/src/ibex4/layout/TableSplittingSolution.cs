/*
 * Block splitting solution for tables. For a table with fixed headers, it lets the visitor see the
 * header before the base class's own header and footer visit.
 */
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.layout
{
	internal class TableSplittingSolution : BlockSplittingSolution
	{
		public TableSplittingSolution(ObjectWithAttributes splitee)
			: base(splitee)
		{
		}
		protected override void visitHeaderAndFooter(IVisitor visitor)
		{
			ObjectWithAttributes block = getBlockBeingSplit();

			// Other tables go straight to the base visit.
			if (block is ibex4.formattingobjects.tables.FOTableWithFixedHeaders)
			{
				ibex4.formattingobjects.tables.FOTableWithFixedHeaders with_fixed_headers = (ibex4.formattingobjects.tables.FOTableWithFixedHeaders)block;
				ibex4.formattingobjects.tables.FOTableHeader header = with_fixed_headers.getHeader();
				if (header != null)
				{
					header.accept(visitor);
				}
			}

			base.visitHeaderAndFooter(visitor);
		}
	}
}
