/*
 * Adaptor that lets the generic splitting code treat a table as a list of bodies. It exposes the
 * table's children by index, adds bodies to the head fragment and offers a TableSplittingSolution.
 * When a table with fixed headers is split, it decides whether the new fragment and the remainder
 * share one header and footer or each get their own.
 */
using ibex4.constants;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects.tables
{
	internal abstract class SolutionHelperAdaptor_FOTable : SolutionHelperAdaptor
	{
		private FOTable _table;
		public SolutionHelperAdaptor_FOTable(FOTable block)
			: base(block)
		{
			_table = block;
		}

		public override bool empty()
		{
			return _table.empty();
		}
		protected void postSplitProcessing_removeAfterBorderFromHead(FOTable head)
		{
			// Unless the table asks to keep it, the head fragment loses its bottom border width;
			// the remainder loses its top one the same way below.
			if (!head.getRetainAfterBorderOnSplit())
			{
				head.setBorder_SideWidth(border_side.bottom, 0);
			}
		}
		protected void postSplitProcessing_removeBeforeBorderFromRemainder()
		{
			if (!_table.getRetainBeforeBorderOnSplit())
			{
				_table.setBorder_SideWidth(border_side.top, 0);
			}
		}
		public override ObjectWithAttributes first()
		{
			if (_table == null || _table.empty())
			{
				return null;
			}

			return _table.first();
		}
		public override ObjectWithAttributes remove_first()
		{
			if (_table == null || _table.empty())
			{
				return null;
			}
			return _table.remove_first();
		}

		public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
		{
			FOTable newobj = _table.createObjectOfSameClass(rc);
			if (newobj is FOTableWithFixedHeaders)
			{
				FOTableWithFixedHeaders withfixedheaders = (FOTableWithFixedHeaders)newobj;
				FOTableWithFixedHeaders current = (FOTableWithFixedHeaders)_table;
				FOTableHeader current_header = _table.getHeader();
				ibex4.regions.FORegion current_region = _table.getContainingRegion();
				FOTableFooter current_footer = _table.getFooter();
				// Separate copies are made when the document has bidirectional characters, when
				// the region has more than one column, or when the current page master has several
				// body regions.
				bool headerfooterenabled = rc.getBidiCharactersInDocument();
				if (!headerfooterenabled && current_region != null && current_region.getColumnCount() > 1)
				{
					headerfooterenabled = true;
				}
				if (!headerfooterenabled)
				{
					FOSimplePageMaster spm = rc.getCurrentSimplePageMaster();
					if (spm.getHasMutipleBodyRegions())
					{
						headerfooterenabled = true;
					}
				}
				if (headerfooterenabled)
				{
					// The new object takes the existing header and footer, while the table being
					// split gets clones, so the two fragments no longer share those objects;
					// otherwise both point to the same header and footer.
					if (current_header != null)
					{
						FOTableHeader newcurrent = (FOTableHeader)current_header.Clone();
						withfixedheaders.setHeader(current_header);
						current.setHeader(newcurrent);
					}
					if (current_footer != null)
					{
						FOTableFooter newcurrent = (FOTableFooter)current_footer.Clone();
						withfixedheaders.setFooter(current_footer);
						current.setFooter(newcurrent);
					}
				}
				else
				{
					withfixedheaders.setHeader(current_header);
					withfixedheaders.setFooter(current_footer);
				}
			}
			return newobj;
		}
		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		{
			// A head that is not a table, or a child that is not a body, is ignored.
			if (!(head is FOTable) ||
				!(child is FOTableBody))
			{ return; }

			FOTable head_table = (FOTable)head;
			head_table.addBody((FOTableBody)child);
		}
		public override int getChildElementsSize()
		{
			return _table.size();
		}
		public override ObjectWithAttributes getChildElementAt(int index)
		{
			return _table.getAt(index);
		}
		public override Solution getClassSpecificSolution()
		{
			return new TableSplittingSolution(_table);
		}
		public override bool childObjectsReplaceCurrentHeaderAndFooter()
		{
			return true;
		}
	}
}
