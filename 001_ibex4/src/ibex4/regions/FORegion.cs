using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.creation;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.intermediateformat;
using ibex4.layout;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils;
using ibex4.visitors;

namespace ibex4.regions
{
	/// <summary>
	/// A region of a page (region-body, region-before, region-after, region-start, region-end), made for each
	/// page from the region templates of the simple-page-master. It holds the blocks of the flow or
	/// static-content waiting to be laid out in it (normal blocks, footnote bodies, before-floats), and the
	/// areas they are laid out into: the main reference area (columns of span and normal-flow reference
	/// areas), the footnote reference area at its bottom and the before-float reference area at its top.
	/// FORegionBody, LimitedRegion and RegionEnd derive from it.
	/// </summary>
	internal class FORegion : FormattingObject, AReferenceArea, IPDFWritable, IDisposable, AnObjectWithBorders
	{
		private string _name;
		private eRegionType _type;
		private int _column_count;
		private int _column_gap;
		private bool _exists;
		private int _height_of_footnotes;
		private FlowRouting _flow_routing;

		private MainReferenceArea _main_reference_area;
		private FootnoteReferenceArea _footnote_reference_area;
		private BeforeFloatReferenceArea _before_float_reference_area;

		private ExtendedList<BlockLevelNode> _unpositioned_normal_blocks = new ExtendedList<BlockLevelNode>();
		private ExtendedList<FOFootnoteBody> _unpositioned_footnote_blocks = new ExtendedList<FOFootnoteBody>();
		private ExtendedList<FOFloat_Before> _unpositioned_before_floats = new ExtendedList<FOFloat_Before>();

		/// <param name="rc">rendering context</param>
		/// <param name="name">region-name, e.g. xsl-region-body</param>
		/// <param name="type">which kind of region this is</param>
		/// <param name="columnCount">column-count of the region (1 for all but multi-column body regions)</param>
		public FORegion(RenderingContext rc, string name, eRegionType type, int columnCount) : base(rc)
		{
			_name = name;
			_type = type;
			_column_count = columnCount < 1 ? 1 : columnCount;
		}

		#region name, type, existence

		public string getName()
		{
			return _name;
		}

		public void setName(string name)
		{
			_name = name;
		}

		public eRegionType getType()
		{
			return _type;
		}

		/// <summary>
		/// True if the simple-page-master of the page has this region.
		/// </summary>
		public bool getExists()
		{
			return _exists;
		}

		public FORegion setExists(bool exists)
		{
			_exists = exists;
			return this;
		}

		/// <summary>
		/// True for regions whose content must fit (region-before, -after, -start, -end): they do not flow
		/// onto further pages.
		/// </summary>
		public virtual bool getIsLimited()
		{
			return false;
		}

		public override string getDescriptionForErrorMessages()
		{
			return "region '" + _name + "'";
		}

		#endregion

		#region child areas

		/// <summary>
		/// Create the main, footnote and before-float reference areas of the region.
		/// </summary>
		public void constructChildAreas(RenderingContext rc)
		{
			_main_reference_area = new MainReferenceArea(rc);
			_main_reference_area.setParent(this);
			_footnote_reference_area = new FootnoteReferenceArea(rc);
			_footnote_reference_area.setParent(this);
			_before_float_reference_area = new BeforeFloatReferenceArea(rc);
			_before_float_reference_area.setParent(this);
		}

		public MainReferenceArea getMainReferenceArea()
		{
			return _main_reference_area;
		}

		public FootnoteReferenceArea getFootnoteReferenceArea()
		{
			return _footnote_reference_area;
		}

		public BeforeFloatReferenceArea getBeforeFloatReferenceArea()
		{
			return _before_float_reference_area;
		}

		/// <summary>
		/// Work out the content rectangle from the allocation rectangle less borders and padding, apply the
		/// reference-orientation of the region, and size the child reference areas to the content rectangle.
		/// </summary>
		public void calculateContentRectangle()
		{
			int before = getBorderAndPaddingBefore();
			int start = getBorderAndPaddingStart();
			int inline_size = allocation_ipd - getBorderAndPaddingInline();
			int block_size = allocation_block_progression_dimension - getBorderAndPaddingBlock();
			if (inline_size < 0)
			{
				inline_size = 0;
			}
			if (block_size < 0)
			{
				block_size = 0;
			}
			content_offset_top_edge = before;
			content_offset_left_edge = start;
			// when the content is rotated, its origin (which includes the border and padding offsets) moves to
			// the corner of the content rectangle which becomes its top left
			content_origin_offset_x = start;
			content_origin_offset_y = before;
			switch (getRotationDegreesChecked())
			{
				case 90:
					content_rotation_ccw_degrees = 90f;
					content_origin_offset_y = before + block_size;
					content_ipd = block_size;
					content_block_progression_dimension = inline_size;
					break;
				case 180:
					content_rotation_ccw_degrees = 180f;
					content_origin_offset_x = start + inline_size;
					content_origin_offset_y = before + block_size;
					content_ipd = inline_size;
					content_block_progression_dimension = block_size;
					break;
				case 270:
					content_rotation_ccw_degrees = 270f;
					content_origin_offset_x = start + inline_size;
					content_ipd = block_size;
					content_block_progression_dimension = inline_size;
					break;
				default:
					content_rotation_ccw_degrees = 0f;
					content_ipd = inline_size;
					content_block_progression_dimension = block_size;
					break;
			}
			sizeChildAreas();
		}

		private void sizeChildAreas()
		{
			if (_main_reference_area != null)
			{
				_main_reference_area.allocation_offset_left_edge = 0;
				_main_reference_area.allocation_offset_top_edge = 0;
				_main_reference_area.allocation_ipd = _main_reference_area.content_ipd = content_ipd;
				_main_reference_area.allocation_block_progression_dimension = _main_reference_area.content_block_progression_dimension = content_block_progression_dimension;
			}
			if (_footnote_reference_area != null)
			{
				_footnote_reference_area.allocation_offset_left_edge = 0;
				_footnote_reference_area.allocation_offset_top_edge = 0;
				_footnote_reference_area.allocation_ipd = _footnote_reference_area.content_ipd = content_ipd;
				_footnote_reference_area.allocation_block_progression_dimension = _footnote_reference_area.content_block_progression_dimension = 0;
			}
			if (_before_float_reference_area != null)
			{
				_before_float_reference_area.allocation_offset_left_edge = 0;
				_before_float_reference_area.allocation_offset_top_edge = 0;
				_before_float_reference_area.allocation_ipd = _before_float_reference_area.content_ipd = content_ipd;
				_before_float_reference_area.allocation_block_progression_dimension = _before_float_reference_area.content_block_progression_dimension = 0;
			}
		}

		/// <summary>
		/// True if nothing has been laid out in the region.
		/// </summary>
		public bool getHasNothingInIt()
		{
			if (_main_reference_area != null && !_main_reference_area.getHasNothingInIt())
			{
				return false;
			}
			if (_footnote_reference_area != null && !_footnote_reference_area.getHasNothingInIt())
			{
				return false;
			}
			if (_before_float_reference_area != null && !_before_float_reference_area.getHasNothingInIt())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// True if there is nothing waiting to be laid out in the region.
		/// </summary>
		public override bool empty()
		{
			return ExtendedList<BlockLevelNode>.empty(_unpositioned_normal_blocks)
				&& ExtendedList<FOFootnoteBody>.empty(_unpositioned_footnote_blocks)
				&& ExtendedList<FOFloat_Before>.empty(_unpositioned_before_floats);
		}

		#endregion

		#region columns

		public int getColumnCount()
		{
			return _column_count;
		}

		public bool getIsMultiColumn()
		{
			return _column_count > 1;
		}

		/// <summary>
		/// column-gap between the columns of a multi-column region, in millipoints.
		/// </summary>
		public void setGap(int gap)
		{
			_column_gap = gap < 0 ? 0 : gap;
		}

		/// <summary>
		/// Width of one column: the content width less the gaps, shared between the columns; with the gap
		/// after it added if <paramref name="include_gap"/>.
		/// </summary>
		public int getColumnWidth(bool include_gap)
		{
			int width = (content_ipd - (_column_count - 1) * _column_gap) / _column_count;
			if (width < 0)
			{
				width = 0;
			}
			if (include_gap)
			{
				width += _column_gap;
			}
			return width;
		}

		public int getColumnWidthIncludingGap()
		{
			return getColumnWidth(true);
		}

		/// <summary>
		/// Horizontal offset of the start of a column (zero based) from the start of the content rectangle.
		/// </summary>
		public int getXOffsetForColumn(int column_number_zerobased)
		{
			return column_number_zerobased * getColumnWidthIncludingGap();
		}

		/// <summary>
		/// Width of <paramref name="span"/> columns starting at the given column, with the gaps between them;
		/// the span is limited to the columns which remain.
		/// </summary>
		public int getSpannedWidth(int column_number_zerobased, int span)
		{
			int remaining = _column_count - column_number_zerobased;
			if (span > remaining)
			{
				span = remaining;
			}
			if (span < 1)
			{
				span = 1;
			}
			return span * getColumnWidth(false) + (span - 1) * _column_gap;
		}

		#endregion

		#region blocks waiting to be laid out

		public ExtendedList<BlockLevelNode> getUnpositionedNormalBlocks()
		{
			return _unpositioned_normal_blocks;
		}

		public void addUnpositionedNormalBlock(BlockLevelNode block)
		{
			if (block != null)
			{
				_unpositioned_normal_blocks.push_back(block);
			}
		}

		public void addUnpositionedNormalBlocks(ExtendedList<object> blocks)
		{
			if (ExtendedList<object>.empty(blocks))
			{
				return;
			}
			foreach (object o in blocks)
			{
				BlockLevelNode block = o as BlockLevelNode;
				if (block != null)
				{
					_unpositioned_normal_blocks.push_back(block);
				}
			}
		}

		public ExtendedList<FOFloat_Before> getUnpositionedBeforeFloats()
		{
			return _unpositioned_before_floats;
		}

		public void addUnpositionedBeforeFloats(ExtendedList<FOFloat_Before> floats)
		{
			if (!ExtendedList<FOFloat_Before>.empty(floats))
			{
				_unpositioned_before_floats.add_range(floats);
			}
		}

		public ExtendedList<FOFootnoteBody> getUnpositionedFootnoteBlocks()
		{
			return _unpositioned_footnote_blocks;
		}

		public void setUnpositionedFootnotes(ExtendedList<FOFootnoteBody> bodies)
		{
			_unpositioned_footnote_blocks = bodies != null ? bodies : new ExtendedList<FOFootnoteBody>();
		}

		public void addUnpositionedFootnoteBlocks(ExtendedList<FOFootnoteBody> bodies)
		{
			if (ExtendedList<FOFootnoteBody>.empty(bodies))
			{
				return;
			}
			foreach (FOFootnoteBody body in bodies)
			{
				if (body != null && !_unpositioned_footnote_blocks.contains(body))
				{
					_unpositioned_footnote_blocks.push_back(body);
				}
			}
		}

		/// <summary>
		/// A footnote whose anchor has been laid out in this region: its body waits to be laid out in the
		/// footnote reference area.
		/// </summary>
		public void addUnpositionedFootnote(FOFootnote footnote)
		{
			if (footnote == null)
			{
				return;
			}
			FOFootnoteBody body = footnote.getBody();
			if (body == null || _unpositioned_footnote_blocks.contains(body))
			{
				return;
			}
			if (body.containingFootnote == null)
			{
				body.containingFootnote = footnote;
			}
			_unpositioned_footnote_blocks.push_back(body);
		}

		public int getCountOfUnpositionedFootnotes()
		{
			return ExtendedList<FOFootnoteBody>.size(_unpositioned_footnote_blocks);
		}

		public bool hasUnpositionedFootnotes()
		{
			return getCountOfUnpositionedFootnotes() > 0;
		}

		/// <summary>
		/// Number of waiting footnotes whose anchors have already been placed on a page.
		/// </summary>
		public int getCountOfUnpositionedFootnotesWithAnchorRendered()
		{
			int count = 0;
			if (_unpositioned_footnote_blocks != null)
			{
				foreach (FOFootnoteBody body in _unpositioned_footnote_blocks)
				{
					if (body.containingFootnote != null && body.containingFootnote.getAnchorHasBeenRendered())
					{
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Footnotes whose anchors lie neither in this region nor on an earlier page are taken from the region
		/// and added to <paramref name="pending"/>, to be laid out on the page which receives their anchors.
		/// Those kept are put in the order of their anchors, so footnotes carried over from an earlier page come first.
		/// </summary>
		public void moveFootnotesToPendingIfAnchorNotOnThisOrPriorPage(RenderingContext rc, ExtendedList<FOFootnoteBody> pending)
		{
			if (pending == null || ExtendedList<FOFootnoteBody>.empty(_unpositioned_footnote_blocks))
			{
				return;
			}
			ExtendedList<int> anchors_in_region = new ExtendedList<int>();
			if (_main_reference_area != null)
			{
				_main_reference_area.accept(new GetFootnoteIdsInsideRegion(this, anchors_in_region));
			}
			ExtendedList<FOFootnoteBody> kept = new ExtendedList<FOFootnoteBody>();
			foreach (FOFootnoteBody body in _unpositioned_footnote_blocks)
			{
				FOFootnote footnote = body.containingFootnote;
				if (footnote == null
					|| footnote.getPendingFromPreviousPage()
					|| footnote.getAnchorHasBeenRendered()
					|| anchors_in_region.contains(footnote.getFootnoteNumber()))
				{
					kept.push_back(body);
				}
				else if (!pending.contains(body))
				{
					pending.push_back(body);
				}
			}
			kept.Sort(new CompareFootnoteBodyByNumberT());
			_unpositioned_footnote_blocks = kept;
		}

		/// <summary>
		/// The blocks of the xsl-footnote-separator static-content of the current page sequence, which are
		/// laid out above the footnotes; an empty list if the page sequence has none.
		/// </summary>
		public ExtendedList<BlockLevelNode> getUnpositionFootnoteSeparatorBlocks(RenderingContext rc)
		{
			ExtendedList<BlockLevelNode> result = new ExtendedList<BlockLevelNode>();
			IntermediateFormatHeader header = IntermediateFormat.getFootnoteSeparatorHeader(rc.getCurrentPageSequenceHeader());
			if (header == null)
			{
				return result;
			}
			FOStaticContent separator = XMLReplayHeader.getNodesFromFootnoteSeparatorStaticContent(rc, header) as FOStaticContent;
			if (separator == null)
			{
				return result;
			}
			foreach (object o in separator)
			{
				BlockLevelNode block = o as BlockLevelNode;
				if (block != null)
				{
					result.push_back(block);
				}
			}
			return result;
		}

		#endregion

		#region footnotes

		/// <summary>
		/// Height of the footnote area of the region as finally laid out.
		/// </summary>
		public int getHeightOfFootnotes()
		{
			return _height_of_footnotes;
		}

		public void setHeightOfFootnotes(int height)
		{
			_height_of_footnotes = height;
		}

		/// <summary>
		/// Height which the first <paramref name="count"/> footnotes (with the separator) take in the footnote
		/// reference area, as laid out there.
		/// </summary>
		public int getHeightOfFootnotes(int count)
		{
			return measureFootnotes(_footnote_reference_area, count, null);
		}

		/// <summary>
		/// Height which those of the first <paramref name="count"/> footnotes whose numbers are in
		/// <paramref name="footnote_ids"/> (with the separator) take in the given footnote reference area.
		/// </summary>
		public int getHeightOfFootnotes(ExtendedList<int> footnote_ids, int count, FootnoteReferenceArea fra)
		{
			return measureFootnotes(fra != null ? fra : _footnote_reference_area, count, footnote_ids);
		}

		private static int heightOf(ObjectWithAttributes area)
		{
			return area.allocation_block_progression_dimension + area.space_before + area.space_after;
		}

		private int measureFootnotes(FootnoteReferenceArea fra, int count, ExtendedList<int> footnote_ids)
		{
			if (fra == null || count <= 0)
			{
				return 0;
			}
			SpanReferenceArea sra = fra.getSRA_first();
			NormalFlowReferenceArea nfra = sra == null ? null : sra.getNFRA_first();
			if (nfra == null || nfra.empty())
			{
				return 0;
			}
			int height = 0;
			int footnotes_seen = 0;
			int footnotes_measured = 0;
			foreach (object o in nfra)
			{
				FOFootnoteBody body = o as FOFootnoteBody;
				if (body == null)
				{
					// separator and other leading content is measured once there is a footnote below it
					if (footnotes_seen == 0 && o is ObjectWithAttributes)
					{
						height += heightOf((ObjectWithAttributes)o);
					}
					continue;
				}
				footnotes_seen++;
				if (footnotes_seen > count)
				{
					break;
				}
				if (footnote_ids != null
					&& (body.containingFootnote == null || !footnote_ids.contains(body.containingFootnote.getFootnoteNumber())))
				{
					continue;
				}
				height += heightOf(body);
				footnotes_measured++;
			}
			if (footnotes_measured == 0)
			{
				return 0;
			}
			return height + fra.getBorderAndPaddingBlock();
		}

		/// <summary>
		/// Lay out the waiting footnote bodies (after the footnote separator) in the footnote reference area;
		/// the height they take is recorded as the height of the footnotes.
		/// </summary>
		public void layoutFootnotes(RenderingContext rc, object unused, AreaStack stack)
		{
			if (_footnote_reference_area == null || ExtendedList<FOFootnoteBody>.empty(_unpositioned_footnote_blocks))
			{
				return;
			}
			ExtendedList<BlockLevelNode> blocks = getUnpositionFootnoteSeparatorBlocks(rc);
			foreach (FOFootnoteBody body in _unpositioned_footnote_blocks)
			{
				blocks.push_back(body);
			}
			_footnote_reference_area.clear();
			_footnote_reference_area.allocation_offset_left_edge = 0;
			_footnote_reference_area.allocation_ipd = _footnote_reference_area.content_ipd = content_ipd;
			_footnote_reference_area.allocation_block_progression_dimension = _footnote_reference_area.content_block_progression_dimension = content_block_progression_dimension;

			AreaStack region_stack = stackUpToThisRegion(stack);
			new LayoutManager().layout_footnote_region(rc, region_stack, blocks, null, null, true);

			_height_of_footnotes = measureFootnotes(_footnote_reference_area, int.MaxValue, null);
		}

		/// <summary>
		/// A copy of the stack up to and including this region, or a stack of this region alone if it is not on it.
		/// </summary>
		private AreaStack stackUpToThisRegion(AreaStack stack)
		{
			if (stack != null)
			{
				AreaStack copy = stack.Clone();
				while (copy.size() > 0 && copy.peek() != this)
				{
					copy.pop();
				}
				if (copy.size() > 0)
				{
					return copy;
				}
			}
			return new AreaStack(this);
		}

		/// <summary>
		/// On a page made only for footnotes, the footnote bodies were laid out as normal blocks in the main
		/// reference area: move what was laid out there into the footnote reference area at the foot of the region.
		/// </summary>
		public void moveBlockFromMainToFootnoteReferenceArea()
		{
			if (_main_reference_area == null || _footnote_reference_area == null || _main_reference_area.empty())
			{
				return;
			}
			int height = 0;
			ExtendedList<object> sras = new ExtendedList<object>(_main_reference_area.getSRAs());
			foreach (SpanReferenceArea sra in sras)
			{
				sra.setParent(_footnote_reference_area);
				_footnote_reference_area.push_back(sra);
				int bottom = sra.allocation_offset_top_edge + sra.allocation_block_progression_dimension;
				if (bottom > height)
				{
					height = bottom;
				}
			}
			_main_reference_area.deleteAllSpanReferenceAreas();
			if (height > content_block_progression_dimension)
			{
				height = content_block_progression_dimension;
			}
			_footnote_reference_area.allocation_block_progression_dimension = _footnote_reference_area.content_block_progression_dimension = height;
			_footnote_reference_area.allocation_offset_top_edge = content_block_progression_dimension - height;
			_height_of_footnotes = height;
		}

		#endregion

		#region after layout

		/// <summary>
		/// Vertical alignment (display-align) and expansion of the laid-out areas.
		/// </summary>
		public void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			if (_main_reference_area != null)
			{
				_main_reference_area.performPostLayoutExpansionAndAlignment(rc);
			}
		}

		/// <summary>
		/// The display-align property of the region, used to align its content vertically.
		/// </summary>
		public Property get_display_align_property
		{
			get { return get(Ids.DISPLAY_ALIGN); }
		}

		/// <summary>
		/// Apply the bidirectional algorithm to the lines of every block laid out in the region.
		/// </summary>
		public void applyBidi(RenderingContext rc)
		{
			ExtendedList<FOBlock> blocks = new ExtendedList<FOBlock>();
			BlockCollector collector = new BlockCollector(blocks);
			if (_main_reference_area != null)
			{
				_main_reference_area.accept(collector);
			}
			if (_footnote_reference_area != null)
			{
				_footnote_reference_area.accept(collector);
			}
			if (_before_float_reference_area != null)
			{
				_before_float_reference_area.accept(collector);
			}
			foreach (FOBlock block in blocks)
			{
				block.applyBidiToBlock(rc);
			}
		}

		/// <summary>
		/// Collects the blocks of a region (visitor).
		/// </summary>
		private class BlockCollector : IVisitor
		{
			private readonly ExtendedList<FOBlock> _blocks;

			public BlockCollector(ExtendedList<FOBlock> blocks)
			{
				_blocks = blocks;
			}

			public void visit(ObjectWithAttributes target)
			{
				FOBlock block = target as FOBlock;
				if (block != null && !_blocks.contains(block))
				{
					_blocks.push_back(block);
				}
			}

			public void push(ObjectWithAttributes node)
			{
			}

			public void pop()
			{
			}

			public bool getFinished()
			{
				return false;
			}

			public bool getVisitFormattedElements()
			{
				return true;
			}

			public bool getVisitInlineContent()
			{
				return false;
			}

			public bool getIsaBreakFindingVisitor()
			{
				return false;
			}
		}

		/// <summary>
		/// Whether content which overflows a limited region is shown: overflow="hidden" (or error-if-overflow)
		/// discards it, anything else shows it; setExplicitly tells whether overflow was given on the region.
		/// </summary>
		public Visibility getVisibility(RenderingContext rc)
		{
			Visibility visibility = new Visibility();
			visibility.visible = true;
			visibility.setExplicitly = false;
			if (GetHasProperty(Ids.OVERFLOW))
			{
				string value = get(Ids.OVERFLOW).getString(this);
				visibility.setExplicitly = true;
				visibility.visible = !("hidden".Equals(value) || "error-if-overflow".Equals(value));
			}
			return visibility;
		}

		#endregion

		#region flow routing

		/// <summary>
		/// The flow routing whose static-content fills this region; the current one if none has been set.
		/// </summary>
		public FlowRouting getFlowRouting(RenderingContext rc)
		{
			if (_flow_routing == null && rc != null)
			{
				return rc.getCurrentFlowRouting();
			}
			return _flow_routing;
		}

		public void setFlowRouting(FlowRouting flow_routing)
		{
			_flow_routing = flow_routing;
		}

		#endregion

		#region visiting, writing, disposal

		public override void accept(IVisitor visitor)
		{
			visitor.push(this);
			visitor.visit(this);
			if (!visitor.getFinished() && _before_float_reference_area != null && !_before_float_reference_area.empty())
			{
				_before_float_reference_area.accept(visitor);
			}
			if (!visitor.getFinished() && _main_reference_area != null)
			{
				_main_reference_area.accept(visitor);
			}
			if (!visitor.getFinished() && _footnote_reference_area != null && !_footnote_reference_area.empty())
			{
				_footnote_reference_area.accept(visitor);
			}
			visitor.pop();
		}

		public IPDFWriter getWriter()
		{
			return new RegionWriter();
		}

		/// <summary>
		/// Let go of the areas and waiting blocks once the page has been written.
		/// </summary>
		public void release()
		{
			if (_main_reference_area != null)
			{
				_main_reference_area.Dispose();
			}
			if (_footnote_reference_area != null)
			{
				_footnote_reference_area.Dispose();
			}
			if (_before_float_reference_area != null)
			{
				_before_float_reference_area.Dispose();
			}
			// new lists rather than clearing: lists handed out earlier may still be read by their holders
			_unpositioned_normal_blocks = new ExtendedList<BlockLevelNode>();
			_unpositioned_footnote_blocks = new ExtendedList<FOFootnoteBody>();
			_unpositioned_before_floats = new ExtendedList<FOFloat_Before>();
			_flow_routing = null;
		}

		public void Dispose()
		{
			release();
		}

		#endregion
	}
}
