using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// The fo:page-sequence formatting object. One is made for each page sequence of the document when its
	/// pages are laid out; it carries the page sequence's properties (master-reference, initial-page-number,
	/// force-page-count, format ...), the page master it uses, where its header lies in the intermediate file,
	/// its number within the document, and what reading its flows has found (flows, footnotes).
	/// </summary>
	internal class FOPageSequence : FormattingObject
	{
		private AbstractPageMaster _abstract_page_master;
		private long _header_offset;
		private int _page_sequence_count_within_document;
		private bool _contains_footnotes;
		private bool _any_flows_output;
		private int _flow_element_count;

		public FOPageSequence(RenderingContext rc) : base(rc)
		{
			if (rc != null && rc.getDocument() != null)
			{
				// inherited properties not set on the page sequence come from the document (the fo:root)
				setParent(rc.getDocument());
			}
		}

		/// <summary>
		/// The page master named by master-reference: a simple-page-master or a page-sequence-master.
		/// </summary>
		public void setAbstractPageMaster(AbstractPageMaster apm)
		{
			_abstract_page_master = apm;
		}

		public AbstractPageMaster getAbstractPageMaster()
		{
			return _abstract_page_master;
		}

		/// <summary>
		/// Byte offset of the page sequence's header in the intermediate file.
		/// </summary>
		public void setHeaderOffset(long offset)
		{
			_header_offset = offset;
		}

		public long getHeaderOffset()
		{
			return _header_offset;
		}

		/// <summary>
		/// Zero-based number of this page sequence within the document.
		/// </summary>
		public void setPageSequenceCountWithinDocument(int count)
		{
			_page_sequence_count_within_document = count;
		}

		/// <summary>
		/// The name of the simple-page-master to use when the sequence has only one page, taken from a
		/// conditional-page-master-reference with page-position="only"; null if the master has none
		/// (or is a simple-page-master).
		/// </summary>
		public string getNameOfPagePositionOnlyLayout()
		{
			FOPageSequenceMaster psm = _abstract_page_master as FOPageSequenceMaster;
			if (psm == null)
			{
				return null;
			}
			return psm.getNameOfPagePositionOnlyLayout();
		}

		/// <summary>
		/// The name of the simple-page-master to use for the last page of the sequence, taken from a
		/// conditional-page-master-reference with page-position="last"; null if there is none.
		/// </summary>
		public string getNameOfPagePositionLastLayout(bool now_on_first_page)
		{
			FOPageSequenceMaster psm = _abstract_page_master as FOPageSequenceMaster;
			if (psm == null)
			{
				return null;
			}
			return psm.getNameOfPagePositionLastLayout(now_on_first_page);
		}

		/// <summary>
		/// Set when a footnote is read in this page sequence; layout then uses the formatters which place footnotes.
		/// </summary>
		public void setContainsFootnotes(bool value)
		{
			_contains_footnotes = value;
		}

		public bool getContainsFootnotes()
		{
			return _contains_footnotes;
		}

		/// <summary>
		/// Set when a flow of this page sequence has been read and its content passed on for layout.
		/// </summary>
		public void setAnyFlowsOutput(bool value)
		{
			_any_flows_output = value;
		}

		/// <summary>
		/// Count of fo:flow elements read in this page sequence (XSL-FO allows one).
		/// </summary>
		public void incrementFlowElementCount()
		{
			_flow_element_count++;
		}

		public int getFlowElementCount()
		{
			return _flow_element_count;
		}

		public override string getDescriptionForErrorMessages()
		{
			return "page-sequence";
		}
	}
}
