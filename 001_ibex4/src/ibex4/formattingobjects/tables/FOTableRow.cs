using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logging;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ibex4.formattingobjects.tables
{
	/********************************************************************************
	 *                    fo:table-row
	 ********************************************************************************/
	/// <summary>
	/// http://www.w3.org/TR/xsl/#fo_table-row
	/// A row of a table-body, table-header or table-footer. It holds its cells in
	/// column order and lays them out side by side, each at the offset of the table
	/// column it starts in. The row is as high as its tallest cell which spans one row;
	/// those cells are then expanded to the height of the row, and cells spanning
	/// several rows are grown when the row in which they finish is laid out.
	/// </summary>
	internal class FOTableRow : BlockLevelNode, ICloneable, SupportsPartialSolutions, IPDFWritable, IVisitable, IHorizontalChildren, IEnumerable<FOTableCell>
	{
		/// <summary>set while writing, true for the first row of a table-body</summary>
		public bool is_first_row;
		/// <summary>set while writing, true for the last row of a table-body</summary>
		public bool is_last_row;
		/// <summary>true once the row has been laid out (used when keeping positions within the body)</summary>
		public bool formatted;

		private ExtendedList<FOTableCell> m_cells = new ExtendedList<FOTableCell>();

		// cells whose column number is final: assigned at layout, or put in their column by a split
		private HashSet<FOTableCell> m_cells_placed = new HashSet<FOTableCell>();

		// the cells of the rows above which span into this row, as they were when the row was read
		private PendingRowspanList m_pending_rowspans;

		private FOTableHeader m_applicable_header;
		private FOTableFooter m_applicable_footer;

		private bool m_is_last_row_in_table;

		// the height this row needs so that the cells spanning rows and finishing in it reach its bottom
		private int m_min_height_for_rowspans;
		// added to the last row when the table has a height larger than its content
		private int m_expansion_to_meet_table_height;

		public FOTableRow(RenderingContext rc) : base(rc) { }

		// ***************************Clone********************************
		public override object Clone()
		{
			FOTableRow cloned = (FOTableRow)base.Clone();
			cloned.m_cells = new ExtendedList<FOTableCell>();
			cloned.m_cells_placed = new HashSet<FOTableCell>();
			foreach (FOTableCell cell in m_cells)
			{
				FOTableCell cloned_cell = (FOTableCell)cell.Clone();
				cloned_cell.setParent(cloned);
				cloned.m_cells.push_back(cloned_cell);
				if (m_cells_placed.Contains(cell))
				{
					cloned.m_cells_placed.Add(cloned_cell);
				}
			}
			if (m_pending_rowspans != null)
			{
				cloned.m_pending_rowspans = (PendingRowspanList)m_pending_rowspans.Clone();
			}
			return cloned;
		}

		/// <summary>
		/// the head part of a split row is the same row: it keeps the header, footer
		/// and the rowspans coming from the rows above
		/// </summary>
		public override void initialiseHead(ObjectWithAttributes source)
		{
			base.initialiseHead(source);
			FOTableRow other = source as FOTableRow;
			if (other != null)
			{
				m_applicable_header = other.m_applicable_header;
				m_applicable_footer = other.m_applicable_footer;
				if (other.m_pending_rowspans != null)
				{
					m_pending_rowspans = (PendingRowspanList)other.m_pending_rowspans.Clone();
				}
			}
		}
		// ***************************END Clone****************************

		// ***************************Cells********************************
		public ExtendedList<FOTableCell> getCells()
		{
			return m_cells;
		}

		public int getCellCount()
		{
			return m_cells.size();
		}

		public ObjectWithAttributes getAt(int index)
		{
			return m_cells.getAt(index);
		}

		/// <summary>
		/// puts a cell in the place of the cell at index; it takes over that cell's column
		/// </summary>
		public void setAt(int index, ObjectWithAttributes obj)
		{
			FOTableCell cell = (FOTableCell)obj;
			FOTableCell existing = m_cells.getAt(index);
			if (existing != null && existing != cell)
			{
				m_cells_placed.Remove(existing);
			}
			m_cells.setAt(index, cell);
			cell.setParent(this);
			m_cells_placed.Add(cell);
		}

		public void replace(FOTableCell existing, FOTableCell replacement)
		{
			int index = m_cells.find(existing);
			if (index >= 0)
			{
				setAt(index, replacement);
			}
		}

		public bool Contains(FOTableCell cell)
		{
			return m_cells.contains(cell);
		}

		public override bool empty()
		{
			return m_cells.empty();
		}

		public IEnumerator<FOTableCell> GetEnumerator()
		{
			return ((IEnumerable<FOTableCell>)m_cells).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public ExtendedList<object> getHorizontalChildren()
		{
			ExtendedList<object> retval = new ExtendedList<object>();
			foreach (FOTableCell cell in m_cells)
			{
				retval.push_back(cell);
			}
			return retval;
		}

		public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			return getHorizontalChildren();
		}

		public override bool getHasMoreThanOneBlockHorizontally()
		{
			return true;
		}

		/// <summary>
		/// puts a cell which already has its column number (a part of a split cell)
		/// among the cells, in column order
		/// </summary>
		public void insertInColumnNumberPosition(FOTableCell cell, bool reparent)
		{
			if (cell == null)
			{
				return;
			}
			insertInColumnOrder(cell);
			m_cells_placed.Add(cell);
			if (reparent)
			{
				cell.setParent(this);
			}
		}

		private void insertInColumnOrder(FOTableCell cell)
		{
			int column = cell.getColumnNumberLowestZeroBased();
			for (int i = 0; i < m_cells.size(); i++)
			{
				if (m_cells.getAt(i).getColumnNumberLowestZeroBased() > column)
				{
					m_cells.Insert(i, cell);
					return;
				}
			}
			m_cells.push_back(cell);
		}

		/// <summary>
		/// adds a cell read from the XML, giving it the column it starts in: its
		/// column-number if it has one, otherwise the first column after the previous
		/// cell which is not taken by this row or by a cell spanning rows from above
		/// </summary>
		public void addSettingColumnNumber(FOTableCell cell)
		{
			if (cell == null)
			{
				return;
			}
			PendingRowspanList pending = m_pending_rowspans;
			if (pending == null)
			{
				FOTableBody body = getParent() as FOTableBody;
				if (body != null)
				{
					pending = body.getRowspans();
				}
			}
			HashSet<int> occupied = getColumnsOccupiedFromAbove(pending);
			int cursor = 0;
			foreach (FOTableCell other in m_cells)
			{
				markColumns(occupied, other);
			}
			if (!m_cells.empty())
			{
				cursor = m_cells.last().getColumnNumberHighestZeroBased() + 1;
			}
			cell.setColumnNumberZeroBased(findColumn(cell, occupied, cursor));
			insertInColumnOrder(cell);
		}

		/// <summary>
		/// gives every cell its final column number from its column-number property,
		/// the colspans and the cells of the rows above which span into this row
		/// </summary>
		public void assignCellsToColumns(FOTable table)
		{
			HashSet<int> occupied = getColumnsOccupiedFromAbove(m_pending_rowspans);
			foreach (FOTableCell cell in m_cells)
			{
				if (m_cells_placed.Contains(cell))
				{
					markColumns(occupied, cell);
				}
			}
			int cursor = 0;
			foreach (FOTableCell cell in m_cells)
			{
				if (!m_cells_placed.Contains(cell))
				{
					cell.setColumnNumberZeroBased(findColumn(cell, occupied, cursor));
					markColumns(occupied, cell);
					m_cells_placed.Add(cell);
				}
				cursor = cell.getColumnNumberHighestZeroBased() + 1;
			}
			m_cells.Sort(new CellByStartColumnComparer());
			if (table != null)
			{
				recalculateHighestColumnNumberDiscovered(table);
			}
		}

		private HashSet<int> getColumnsOccupiedFromAbove(PendingRowspanList pending)
		{
			HashSet<int> occupied = new HashSet<int>();
			if (PendingRowspanList.empty(pending))
			{
				return occupied;
			}
			foreach (PendingRowspan prs in pending)
			{
				if (prs.cell == null || prs.rows_pending <= 0 || m_cells.contains(prs.cell))
				{
					continue;
				}
				for (int c = prs.getColumnNumberLowestZeroBased(); c <= prs.getColumnNumberHighestZeroBased(); c++)
				{
					occupied.Add(c);
				}
			}
			return occupied;
		}

		private static void markColumns(HashSet<int> occupied, FOTableCell cell)
		{
			for (int c = cell.getColumnNumberLowestZeroBased(); c <= cell.getColumnNumberHighestZeroBased(); c++)
			{
				occupied.Add(c);
			}
		}

		private static int findColumn(FOTableCell cell, HashSet<int> occupied, int cursor)
		{
			if (cell.GetHasProperty(Ids.COLUMN_NUMBER))
			{
				int column_number = cell.get(Ids.COLUMN_NUMBER).getInteger(cell);
				if (column_number >= 1)
				{
					return column_number - 1;
				}
				Logger.getLogger().warning(cell.getDescriptionForErrorMessages() + " at " + cell.getXMLLocation()
					+ " has invalid " + Ids.names[Ids.COLUMN_NUMBER] + " '" + column_number + "', ignored");
			}
			int colspan = cell.getColspan();
			int column = Math.Max(0, cursor);
			while (!getColumnsAreFree(occupied, column, colspan))
			{
				column++;
			}
			return column;
		}

		private static bool getColumnsAreFree(HashSet<int> occupied, int first, int count)
		{
			for (int c = first; c < first + count; c++)
			{
				if (occupied.Contains(c))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// keeps the rowspans of the rows above as they were when this row was read:
		/// the body goes on changing its own list
		/// </summary>
		public void setPendingRowspansAtCreationTime(PendingRowspanList pending)
		{
			m_pending_rowspans = pending == null ? null : (PendingRowspanList)pending.Clone();
		}

		public int getHighestColumnNumberIncludingColspan()
		{
			int retval = 0;
			foreach (FOTableCell cell in m_cells)
			{
				retval = Math.Max(retval, cell.getColumnNumberHighestZeroBased() + 1);
			}
			return retval;
		}

		public void recalculateHighestColumnNumberDiscovered(FOTable table)
		{
			table.updateHighestColumnNumberDiscovered(getHighestColumnNumberIncludingColspan());
		}

		/// <summary>
		/// true when the row has cells, each spanning one column and with a width given
		/// </summary>
		public bool allCellsHaveFixedWidthColspanEqualsOne()
		{
			if (m_cells.empty())
			{
				return false;
			}
			foreach (FOTableCell cell in m_cells)
			{
				if (cell.getColspan() != 1)
				{
					return false;
				}
				if (!cell.GetHasProperty(Ids.INLINE_PROGRESSION_DIMENSION))
				{
					return false;
				}
				if (cell.get(Ids.INLINE_PROGRESSION_DIMENSION).get(Ids.OPTIMUM).getIsAuto(cell))
				{
					return false;
				}
			}
			return true;
		}
		// ***************************END Cells****************************

		// ***************************Header and footer********************************
		public FOTableHeader getApplicableHeader()
		{
			return m_applicable_header;
		}

		public void setApplicableHeader(FOTableHeader header)
		{
			m_applicable_header = header;
		}

		public FOTableFooter getApplicableFooter()
		{
			return m_applicable_footer;
		}

		public void setApplicableFooter(FOTableFooter footer)
		{
			m_applicable_footer = footer;
		}

		/// <summary>
		/// height of the table-header repeated on a page on which this row is
		/// </summary>
		public int getPrevailingHeaderHeight()
		{
			FOTable table = getContainingTable();
			if (table == null)
			{
				return 0;
			}
			FOTableHeader header = table.getHeaderWhichAppliesToThisRow(this);
			return header == null ? 0 : header.allocation_block_progression_dimension;
		}

		/// <summary>
		/// height of the table-footer repeated on a page on which this row is
		/// </summary>
		public int getPrevailingFooterHeight()
		{
			FOTable table = getContainingTable();
			if (table == null)
			{
				return 0;
			}
			FOTableFooter footer = table.getFooterWhichAppliesToThisRow(this);
			return footer == null ? 0 : footer.allocation_block_progression_dimension;
		}

		/// <summary>
		/// a page on which this row is the last one also holds the header and the footer of the table
		/// </summary>
		public override int getAdditionalCostIfLastElementOnPage(bool head_is_leading_part)
		{
			return getPrevailingHeaderHeight() + getPrevailingFooterHeight();
		}
		// ***************************END Header and footer****************************

		public void setIsLastRowInTable(bool value)
		{
			m_is_last_row_in_table = value;
		}

		// ***************************Layout********************************
		/// <summary>
		/// places each cell side by side at the offset of its column and lays it out,
		/// then makes the row as high as its tallest cell
		/// </summary>
		public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased)
		{
			bool retval = true;
			m_min_height_for_rowspans = 0;
			m_expansion_to_meet_table_height = 0;

			FOTable table = getContainingTable();
			int[] widths = table == null ? null : table.getColWidths();
			bool separate = table != null && SeparationHelper.getIsSeparate(table);
			int separation_ipd = separate ? SeparationHelper.getInlineProgressionDimension(table) : 0;
			int separation_bpd = separate ? SeparationHelper.getBlockProgressionDimension(table) : 0;
			int columns = table == null ? 0 : table.getHighestColumnNumberDiscovered();
			columns = Math.Max(columns, getHighestColumnNumberIncludingColspan());
			bool rtl = table != null ? table.getRTL() : getRTL();
			// right to left, the first column is at the right edge of the columns
			int row_width = content_ipd;
			if (widths != null)
			{
				row_width = 0;
				for (int c = 0; c < Math.Max(columns, widths.Length); c++)
				{
					row_width += getColumnWidth(widths, c, columns);
				}
			}

			foreach (FOTableCell cell in m_cells)
			{
				cell.calcTraits();
				cell.setExpansionForRowSpan(0);
				cell.clearExpansionToRowSize();
				LayoutManager.PositionChildBlock(rc, stack, cell, separation_bpd / 2, current_column_number_zerobased);

				int x = 0;
				for (int c = 0; c < cell.getColumnNumberLowestZeroBased(); c++)
				{
					x += getColumnWidth(widths, c, columns);
				}
				int w = 0;
				for (int c = cell.getColumnNumberLowestZeroBased(); c <= cell.getColumnNumberHighestZeroBased(); c++)
				{
					w += getColumnWidth(widths, c, columns);
				}
				x += separation_ipd / 2;
				w = Math.Max(0, w - separation_ipd);
				int left = rtl ? row_width - x - w : x;
				placeCellHorizontally(cell, left, w);

				Spacing cell_spacing = ((Spacing)spacing.Clone()).spawnChild(cell);
				int cell_limit = cell.getBlockProgressionDimensionLimit();
				bool cell_discard = cell.getDiscardOverflow(rc);
				retval = cell.positionChildBlocks(rc, stack, cell_limit, cell_discard, cell_spacing, current_column_number_zerobased) && retval;
			}

			recalculateOwnBlockProgressionDimension(rc);
			foreach (FOTableCell cell in m_cells)
			{
				if (cell.getRotationDegrees(90, 270) && cell.getRowspan() == 1)
				{
					retval = layOutTurnedCell(rc, stack, spacing, cell, content_block_progression_dimension - separation_bpd, current_column_number_zerobased) && retval;
				}
			}
			return retval;
		}

		/// <summary>
		/// a turned cell is as high as its row, or the rows it spans: that height is the line length of its content
		/// </summary>
		private static bool layOutTurnedCell(RenderingContext rc, AreaStack stack, Spacing spacing, FOTableCell cell, int height, int current_column_number_zerobased)
		{
			cell.allocation_block_progression_dimension = height;
			cell.content_ipd = height - cell.getBorderAndPaddingBlock();
			if (cell.getRotationDegreesChecked() == 90)
			{
				cell.content_origin_offset_y = cell.getBorderAndPaddingBefore() + cell.content_ipd;
			}
			else
			{
				cell.content_origin_offset_x = cell.getBorderAndPaddingStart() + cell.content_block_progression_dimension;
			}
			return cell.positionChildBlocks(rc, stack, cell.getBlockProgressionDimensionLimit(), cell.getDiscardOverflow(rc), ((Spacing)spacing.Clone()).spawnChild(cell), current_column_number_zerobased);
		}

		/// <summary>
		/// the height the content of a turned cell needs: the length of its longest line, as it was laid out
		/// </summary>
		private static int getTurnedHeight(FOTableCell cell)
		{
			MinContent longest = new MinContent();
			cell.getLengthOfLongestLineForTableAutoFormat(longest);
			return longest.contentWidth + cell.getBorderAndPaddingBlock();
		}

		/// <summary>
		/// the width of a column; without calculated widths the columns share the row
		/// </summary>
		private int getColumnWidth(int[] widths, int column, int columns)
		{
			if (widths != null)
			{
				if (column >= 0 && column < widths.Length)
				{
					return widths[column];
				}
				return 0;
			}
			if (columns < 1)
			{
				return 0;
			}
			return content_ipd / columns;
		}

		private static void placeCellHorizontally(FOTableCell cell, int left, int width)
		{
			int rotation = cell.getRotationDegreesChecked();
			int bp_start = cell.getBorderAndPaddingStart();
			int bp_end = cell.getBorderAndPaddingEnd();
			cell.allocation_offset_left_edge = left;
			cell.allocation_ipd = width;
			if (rotation == 90 || rotation == 270)
			{
				// the inline direction of the content runs down the page, the width of the
				// column is its block-progression-dimension
				cell.content_block_progression_dimension = Math.Max(0, width - bp_start - bp_end);
				return;
			}
			cell.content_ipd = Math.Max(0, width - bp_start - bp_end);
			cell.content_offset_left_edge = cell.traits_rtl ? bp_end : bp_start;
			if (rotation == 180)
			{
				cell.content_origin_offset_x = cell.content_offset_left_edge + cell.content_ipd;
				cell.content_origin_offset_y = cell.content_offset_top_edge + cell.content_block_progression_dimension;
			}
		}

		private int getSeparationBPD()
		{
			FOTable table = getContainingTable();
			if (table != null && SeparationHelper.getIsSeparate(table))
			{
				return SeparationHelper.getBlockProgressionDimension(table);
			}
			return 0;
		}

		/// <summary>
		/// the row is as high as its tallest cell spanning one row (or its own height,
		/// or the height the cells spanning rows and finishing here need); those
		/// cells are expanded to the row's height
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			int separation_bpd = getSeparationBPD();
			int tallest = 0;
			int turned = 0;
			foreach (FOTableCell cell in m_cells)
			{
				if (cell.getRowspan() == 1 && !cell.getRotationDegrees(90, 270))
				{
					cell.clearExpansionToRowSize();
					cell.recalculateOwnBlockProgressionDimension(rc);
					tallest = Math.Max(tallest, cell.allocation_block_progression_dimension);
				}
				else if (cell.getRowspan() == 1)
				{
					turned = Math.Max(turned, getTurnedHeight(cell));
				}
			}
			if (tallest == 0)
			{
				// a row of turned cells only is as high as its longest turned line
				tallest = turned;
			}
			int bp = getBordersAndPaddingBlockProgressionDimension();
			content_block_progression_dimension = tallest + separation_bpd;
			allocation_block_progression_dimension = content_block_progression_dimension + bp;
			setBlockProgressionDimensionIfSpecified(false);
			if (allocation_block_progression_dimension < m_min_height_for_rowspans)
			{
				allocation_block_progression_dimension = m_min_height_for_rowspans;
			}
			allocation_block_progression_dimension += m_expansion_to_meet_table_height;
			content_block_progression_dimension = allocation_block_progression_dimension - bp;
			expandCellsToRowHeight(separation_bpd);
		}

		private void expandCellsToRowHeight(int separation_bpd)
		{
			int height = content_block_progression_dimension - separation_bpd;
			foreach (FOTableCell cell in m_cells)
			{
				if (cell.getRowspan() == 1)
				{
					cell.expandInRowBPDTo(height);
				}
			}
		}

		/// <summary>
		/// grows the cells spanning rows which finish in this row so that they reach
		/// the bottom of this row; the row grows when such a cell is taller than the
		/// rows it spans
		/// </summary>
		public void resizeCellsFinishingInThisRow(RenderingContext rc, AreaStack stack, Spacing spacing, int current_column_number_zerobased, FOTableBody body, int row_index, ExtendedList<object> cells)
		{
			if (cells == null || cells.empty())
			{
				return;
			}
			int separation_bpd = getSeparationBPD();
			bool grown = false;
			foreach (object o in cells)
			{
				FOTableCell cell = o as FOTableCell;
				if (cell == null)
				{
					continue;
				}
				int top = getTopOfRowHolding(body, row_index, cell);
				cell.setExpansionForRowSpan(0);
				cell.clearExpansionToRowSize();
				int natural = cell.getRotationDegrees(90, 270) ? getTurnedHeight(cell) : cell.recalculateOwnBlockProgressionDimension(rc);
				int needed = allocation_offset_top_edge + allocation_block_progression_dimension - top - separation_bpd;
				if (natural > needed)
				{
					// the row grows so that the cell fits
					int min_height = allocation_block_progression_dimension + natural - needed;
					m_min_height_for_rowspans = Math.Max(m_min_height_for_rowspans, min_height);
					allocation_block_progression_dimension = min_height;
					content_block_progression_dimension = min_height - getBordersAndPaddingBlockProgressionDimension();
					grown = true;
					needed = natural;
				}
				cell.setExpansionForRowSpan(needed - natural);
				cell.recalculateOwnBlockProgressionDimension(rc);
			}
			if (grown)
			{
				expandCellsToRowHeight(separation_bpd);
				// the cells which have already been resized must reach the new bottom as well
				foreach (object o in cells)
				{
					FOTableCell cell = o as FOTableCell;
					if (cell == null)
					{
						continue;
					}
					int top = getTopOfRowHolding(body, row_index, cell);
					cell.setExpansionForRowSpan(0);
					int natural = cell.recalculateOwnBlockProgressionDimension(rc);
					int needed = allocation_offset_top_edge + allocation_block_progression_dimension - top - separation_bpd;
					cell.setExpansionForRowSpan(Math.Max(0, needed - natural));
					cell.recalculateOwnBlockProgressionDimension(rc);
				}
			}
			foreach (object o in cells)
			{
				FOTableCell cell = o as FOTableCell;
				if (cell != null && cell.getRotationDegrees(90, 270))
				{
					int top = getTopOfRowHolding(body, row_index, cell);
					layOutTurnedCell(rc, stack, spacing, cell, allocation_offset_top_edge + allocation_block_progression_dimension - top - separation_bpd, current_column_number_zerobased);
				}
			}
		}

		/// <summary>
		/// the top of the row of the body in which the cell starts
		/// </summary>
		private int getTopOfRowHolding(FOTableBody body, int row_index, FOTableCell cell)
		{
			if (body != null)
			{
				int last = Math.Min(row_index, body.size() - 1);
				for (int i = 0; i <= last; i++)
				{
					FOTableRow row = body.getAt(i);
					if (row.Contains(cell))
					{
						return row.allocation_offset_top_edge;
					}
				}
			}
			FOTableRow parent = cell.getParent() as FOTableRow;
			if (parent != null && parent.getParent() == getParent())
			{
				return parent.allocation_offset_top_edge;
			}
			return allocation_offset_top_edge;
		}

		/// <summary>
		/// the last row takes what the table needs to reach its specified height
		/// </summary>
		public void expandLastRowToMeetTableHeight(RenderingContext rc, int expansion)
		{
			if (expansion <= 0)
			{
				return;
			}
			m_expansion_to_meet_table_height += expansion;
			allocation_block_progression_dimension += expansion;
			content_block_progression_dimension += expansion;
			int separation_bpd = getSeparationBPD();
			foreach (FOTableCell cell in m_cells)
			{
				if (cell.getRowspan() == 1)
				{
					cell.clearExpansionToRowSize();
					cell.recalculateOwnBlockProgressionDimension(rc);
				}
			}
			expandCellsToRowHeight(separation_bpd);
		}

		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			applyAnyRelativePositioning();
			foreach (FOTableCell cell in m_cells)
			{
				cell.performPostLayoutExpansionAndAlignment(rc);
			}
		}

		/// <summary>
		/// the height of the row when the cells which start in it are at their full
		/// height: cells spanning rows count in full when they have keep-together or
		/// fit in what remains on the page
		/// </summary>
		public int getHeightWithFullHeightCells(RenderingContext rc, int remaining_mps)
		{
			int retval = allocation_block_progression_dimension;
			int separation_bpd = getSeparationBPD();
			foreach (FOTableCell cell in m_cells)
			{
				int full = cell.allocation_block_progression_dimension - cell.getExpansionForRowspan() + separation_bpd;
				if (cell.getRowspan() > 1
					&& full > allocation_block_progression_dimension + remaining_mps
					&& !cell.getKeepTogetherInPageOrColumn(rc, allocation_block_progression_dimension + remaining_mps))
				{
					// it will be split over pages anyway
					continue;
				}
				retval = Math.Max(retval, full);
			}
			return retval;
		}

		/// <summary>
		/// the number of rows below which must stay with this row because a cell
		/// starting in it spans them and has keep-together
		/// </summary>
		public int getPendingRowspanForCellsWhichHaveKeepTogether(RenderingContext rc, int mps)
		{
			int retval = 0;
			if (m_is_last_row_in_table)
			{
				// no rows below to keep: the rowspans end with the table
				return retval;
			}
			foreach (FOTableCell cell in m_cells)
			{
				int rowspan = cell.getRowspan();
				if (rowspan > 1 && cell.getKeepTogetherInPageOrColumn(rc, mps))
				{
					retval = Math.Max(retval, rowspan - 1);
				}
			}
			return retval;
		}

		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			AutoData retval = new AutoData();
			if (checkForSpecifiedWidths(retval))
			{
				return retval;
			}
			foreach (FOTableCell cell in m_cells)
			{
				AutoData child = cell.getCalculateAutoData(rc, depth);
				if (child == null)
				{
					continue;
				}
				child.longest_word_mps += cell.getBorderAndPaddingInline();
				retval.all_words_mps += child.all_words_mps;
				retval.longest_word_mps += child.longest_word_mps;
				retval.maximum_width_specified += child.maximum_width_specified;
				retval.minimum_width_specified += child.minimum_width_specified;
			}
			retval.longest_word_mps += getBorderAndPaddingInline();
			return retval;
		}

		public override bool getHeightPropertyAppliesToThisElement()
		{
			return true;
		}

		protected override bool getApplyTableHeightAlgorithms()
		{
			return true;
		}

		public override string getDescriptionForErrorMessages()
		{
			return "table-row";
		}
		// ***************************END Layout****************************

		// ***************************IPDFWritable********************************
		public IPDFWriter getWriter()
		{
			return PDFFOTableRowWriter.instance();
		}
		// ***************************END IPDFWritable****************************

		// ***************************Visitor********************************
		public override void accept(IVisitor visitor)
		{
			visitor.push(this);
			visitor.visit(this);
			if (!visitor.getFinished())
			{
				m_cells.accept(visitor);
			}
			visitor.pop();
		}
		// ***************************END Visitor********************************

		#region SolutionHelpers

		public bool getAllElementsCanBeSplit(RenderingContext rc, GetAreaContext context)
		{
			if (context.getAtTopOfPage())
			{
				return true;
			}
			foreach (FOTableCell cell in m_cells)
			{
				if (!cell.getCanBeSplit(rc, context))
				{
					return false;
				}
			}
			return true;
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
		{
			SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableRow(this);
			SolutionHelper helper = new SolutionHelper();
			helper.createPartialSolutionsForHorizontalLayout(rc, stack, sol, context, adaptor, current_column_number);
		}

		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
		{
			SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableRow(this);
			SolutionHelper helper = new SolutionHelper();
			BlockLevelNode head = helper.splitForHorizontalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks, current_column_number);
			// what remains is laid out again on the next page
			m_min_height_for_rowspans = 0;
			m_expansion_to_meet_table_height = 0;
			return head;
		}

		#endregion
	}
}
