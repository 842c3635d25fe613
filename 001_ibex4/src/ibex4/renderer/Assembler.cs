using ibex4.constants;
using ibex4.creation;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.layout;
using ibex4.logical;

namespace ibex4.renderer
{
	/// <summary>
	/// The page assembler. For each page of a page sequence it numbers the page, asks the page master of the
	/// sequence (a simple-page-master, or a page-sequence-master with its sub-sequences and conditional
	/// references) which simple-page-master the page uses given its position (first, rest, last, odd or even,
	/// blank or not), creates the LogicalPage with its regions and makes it the current page; once the flows
	/// have been laid out it lays out the static content, writes the finished page and counts it in the
	/// document. It also answers whether a blank page is needed to satisfy force-page-count, and remembers
	/// which flow routing and region are being laid out.
	/// </summary>
	internal class Assembler
	{
		private RenderingContext _rc;

		private bool _forcing_blank_page;
		private bool _forcing_last_page;

		private string _current_region_name;
		private FlowRouting _current_flow_routing;

		/// <summary>page sequence whose pages are being made</summary>
		private FOPageSequence _page_sequence;
		/// <summary>pages made so far for that page sequence</summary>
		private int _pages_in_page_sequence;
		/// <summary>number of the last page made, counted through the whole document</summary>
		private int _physical_page_number;
		/// <summary>page number of the last page made, as shown on the page</summary>
		private int _logical_page_number;
		/// <summary>page number the next page will get</summary>
		private int _next_logical_page_number = 1;
		/// <summary>true while the page master has not yet been moved on past the current page</summary>
		private bool _page_needs_advance;

		public Assembler()
		{
		}

		/// <summary>
		/// Attach the assembler to the rendering context of a document and start page counting afresh.
		/// </summary>
		public void initialise(RenderingContext rc)
		{
			_rc = rc;
			_forcing_blank_page = false;
			_forcing_last_page = false;
			_current_region_name = null;
			_current_flow_routing = null;
			_page_sequence = null;
			_pages_in_page_sequence = 0;
			_physical_page_number = 0;
			_logical_page_number = 0;
			_next_logical_page_number = 1;
			_page_needs_advance = false;
		}

		#region page creation

		/// <summary>
		/// Create the next page of the current page sequence and make it the current page of the rendering
		/// context: choose its simple-page-master, number it, and build its viewport, reference area and regions.
		/// </summary>
		public void initialiseNewPage()
		{
			FOPageSequence page_sequence = _rc.getCurrentPageSequence();
			if (page_sequence == null)
			{
				throw new IbexException("a page was requested outside any page-sequence");
			}
			if (page_sequence != _page_sequence)
			{
				startPageSequence(page_sequence);
			}
			else if (_page_needs_advance)
			{
				// the previous page (e.g. one holding only footnotes) did not move the page master on
				advancePageSequence();
			}

			AbstractPageMaster apm = page_sequence.getAbstractPageMaster() != null ? page_sequence.getAbstractPageMaster() : _rc.getCurrentAbstractPageMaster();
			if (apm == null)
			{
				throw new IbexException("the page-sequence has no page master");
			}

			_logical_page_number = _next_logical_page_number;
			_next_logical_page_number = _logical_page_number + 1;
			_physical_page_number++;

			string master_name = apm.getCurrentSimplePageMasterName(_logical_page_number, _forcing_blank_page, _forcing_last_page);
			if (master_name == null)
			{
				throw new IbexException("the page master '" + apm.getName() + "' gives no simple-page-master for page " + _logical_page_number);
			}
			StringToPageMasterMap masters = _rc.getLayoutMasterSet().getPageMasters();
			FOSimplePageMaster master = masters[master_name] as FOSimplePageMaster;
			if (master == null)
			{
				throw new IbexException("the page master '" + apm.getName() + "' refers to '" + master_name + "' which is not a simple-page-master");
			}
			_rc.setCurrentSimplePageMaster(master);

			LogicalPage page = new LogicalPage(_rc, _logical_page_number, _physical_page_number);
			_rc.setCurrentPage(page);
			page.recreateRegions(_rc, page_sequence, master_name);

			_pages_in_page_sequence++;
			_page_needs_advance = true;
		}

		/// <summary>
		/// First page of a page sequence: the page count of the sequence starts again and the first page number
		/// follows initial-page-number (a number, auto, auto-odd or auto-even).
		/// </summary>
		private void startPageSequence(FOPageSequence page_sequence)
		{
			_page_sequence = page_sequence;
			_pages_in_page_sequence = 0;
			_page_needs_advance = false;

			string initial = null;
			IntermediateFormatHeader header = _rc.getCurrentPageSequenceHeader();
			if (header != null)
			{
				initial = header.initialPageNumber;
			}
			if (initial == null && page_sequence.GetHasProperty(Ids.INITIAL_PAGE_NUMBER))
			{
				initial = page_sequence.get(Ids.INITIAL_PAGE_NUMBER).getString(page_sequence);
			}
			int next = _logical_page_number + 1;
			initial = initial == null ? "auto" : initial.Trim();
			int value;
			if ("auto-odd".Equals(initial))
			{
				if (next % 2 == 0)
				{
					next++;
				}
			}
			else if ("auto-even".Equals(initial))
			{
				if (next % 2 == 1)
				{
					next++;
				}
			}
			else if (int.TryParse(initial, out value) && value > 0)
			{
				next = value;
			}
			_next_logical_page_number = next;
		}

		/// <summary>
		/// Lay out the static content (headers, footers, side regions) of the current page.
		/// </summary>
		public Assembler layoutStaticContent()
		{
			LogicalPage page = _rc.getLogicalPage();
			if (page != null)
			{
				new PageLayoutManager().layoutStaticRegions(page);
			}
			return this;
		}

		/// <summary>
		/// Write the finished current page to the destination and count it in the document. A blank page (forced,
		/// or inserted because of a page break) also moves the page master on, as no content follows on it.
		/// </summary>
		public Assembler SaveCurrentPage(bool blank_page_inserted_because_of_break)
		{
			LogicalPage page = _rc.getLogicalPage();
			if (page == null)
			{
				return this;
			}
			_rc.writePage(page);
			_rc.getDocument().incrementCreatedPageCount();
			if (_forcing_blank_page || blank_page_inserted_because_of_break)
			{
				advancePageSequence();
			}
			return this;
		}

		/// <summary>
		/// Move the page master of the page sequence on past the current page (once per page).
		/// </summary>
		public Assembler advancePageSequence()
		{
			if (!_page_needs_advance)
			{
				return this;
			}
			_page_needs_advance = false;
			AbstractPageMaster apm = _page_sequence == null ? null : (_page_sequence.getAbstractPageMaster() != null ? _page_sequence.getAbstractPageMaster() : _rc.getCurrentAbstractPageMaster());
			if (apm != null)
			{
				apm.advancePageSequence();
			}
			return this;
		}

		/// <summary>
		/// The next pages are blank pages (no flow content), and the last of the page sequence if
		/// <paramref name="is_last_page"/>; the page master uses this to choose blank / last-page layouts.
		/// </summary>
		public Assembler setForcingBlankPage(bool forcing, bool is_last_page)
		{
			_forcing_blank_page = forcing;
			_forcing_last_page = is_last_page;
			return this;
		}

		public bool getForcingBlankPage()
		{
			return _forcing_blank_page;
		}

		/// <summary>
		/// True if the page sequence just finished must get one more (blank) page to satisfy its force-page-count:
		/// even / odd page count, end-on-even / end-on-odd, or for auto the parity which the initial-page-number
		/// of the next page sequence asks for.
		/// </summary>
		public bool getDoWeNeedToInsertBlankPage(IntermediateFormatHeader header)
		{
			FOPageSequence page_sequence = _rc.getCurrentPageSequence();
			if (page_sequence == null || page_sequence != _page_sequence || _pages_in_page_sequence == 0)
			{
				return false;
			}
			string force = "auto";
			if (page_sequence.GetHasProperty(Ids.FORCE_PAGE_COUNT))
			{
				string specified = page_sequence.get(Ids.FORCE_PAGE_COUNT).getString(page_sequence);
				if (specified != null)
				{
					force = specified.Trim();
				}
			}
			bool last_page_is_odd = _logical_page_number % 2 == 1;
			switch (force)
			{
				case "even":
					return _pages_in_page_sequence % 2 == 1;
				case "odd":
					return _pages_in_page_sequence % 2 == 0;
				case "end-on-even":
					return last_page_is_odd;
				case "end-on-odd":
					return !last_page_is_odd;
				case "no-force":
					return false;
				default:
					return getNextPageSequenceWantsOtherParity(header, last_page_is_odd);
			}
		}

		/// <summary>
		/// force-page-count="auto": if the next page sequence starts on an odd page this one must end on an even
		/// page, and the other way round; "auto" as the next initial-page-number asks for nothing.
		/// </summary>
		private bool getNextPageSequenceWantsOtherParity(IntermediateFormatHeader header, bool last_page_is_odd)
		{
			IntermediateFormat intermediate_format = _rc.getIntermediateFormat();
			if (intermediate_format == null || header == null)
			{
				return false;
			}
			string next = intermediate_format.getNextPageSequenceInitialPageNumber(header);
			if (next == null)
			{
				return false;
			}
			next = next.Trim();
			int value;
			if ("auto-odd".Equals(next))
			{
				return last_page_is_odd;
			}
			if ("auto-even".Equals(next))
			{
				return !last_page_is_odd;
			}
			if (int.TryParse(next, out value) && value > 0)
			{
				bool next_is_odd = value % 2 == 1;
				return next_is_odd == last_page_is_odd;
			}
			return false;
		}

		#endregion

		#region what is being laid out

		/// <summary>
		/// Name of the region (or flow) whose content is being read and laid out.
		/// </summary>
		public Assembler setCurrentRegionName(string name)
		{
			_current_region_name = name;
			return this;
		}

		public Assembler setCurrentFlowRouting(FlowRouting flow_routing)
		{
			_current_flow_routing = flow_routing;
			return this;
		}

		public FlowRouting getCurrentFlowRouting()
		{
			return _current_flow_routing;
		}

		public FOPageSequence getCurrentPageSequence()
		{
			return _rc == null ? null : _rc.getCurrentPageSequence();
		}

		#endregion
	}
}
