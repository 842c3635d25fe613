using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.reading.ps;
using ibex4.renderer;

namespace ibex4.xml.tags
{
	/// <summary>
	/// Inserts the content of fo:folio-prefix / fo:folio-suffix and of the index
	/// elements fo:index-page-number-prefix / -suffix and
	/// fo:index-page-citation-list-separator / -range-separator where a page number is
	/// written. The content is replayed from the intermediate format: an iterator is
	/// opened at the byte offset of the element and the current flow reader runs it
	/// through the element handler into the current context, the way retrieved markers are.
	/// </summary>
	internal static class FolioPrefixHelper
	{
		/// <summary>
		/// insert the folio prefix of the current page sequence, if it has one, before a page number
		/// </summary>
		public static void insertFolioPrefix(RenderingContext rc, XMLContext context)
		{
			IntermediateFormatHeader page_sequence_header = rc.getCurrentPageSequenceHeader();
			if (page_sequence_header == null)
			{
				return;
			}
			IntermediateFormatHeader prefix_header = IntermediateFormat.getChildFolioPrefixHeader(page_sequence_header);
			if (prefix_header != null)
			{
				readXMLFromFolioPrefix(rc, prefix_header.byte_offset, context);
			}
		}

		/// <summary>
		/// insert the folio suffix of the current page sequence, if it has one, after a page number
		/// </summary>
		public static void insertFolioSuffix(RenderingContext rc, XMLContext context)
		{
			IntermediateFormatHeader page_sequence_header = rc.getCurrentPageSequenceHeader();
			if (page_sequence_header == null)
			{
				return;
			}
			IntermediateFormatHeader suffix_header = IntermediateFormat.getChildFolioSuffixHeader(page_sequence_header);
			if (suffix_header != null)
			{
				readXMLFromFolioSuffix(rc, suffix_header.byte_offset, context);
			}
		}

		public static void readXMLFromFolioPrefix(RenderingContext rc, long offset, XMLContext context)
		{
			IntermediateFormat iform = rc.getIntermediateFormat();
			if (iform == null)
			{
				return;
			}
			replay(rc, context, new FolioPrefixIterator(iform, offset, iform.getTempFileFullPath()));
		}

		public static void readXMLFromFolioSuffix(RenderingContext rc, long offset, XMLContext context)
		{
			IntermediateFormat iform = rc.getIntermediateFormat();
			if (iform == null)
			{
				return;
			}
			replay(rc, context, new FolioSuffixIterator(iform, offset, iform.getTempFileFullPath()));
		}

		public static void readXMLFromIndexPageNumberPrefix(RenderingContext rc, long offset, XMLContext context)
		{
			IntermediateFormat iform = rc.getIntermediateFormat();
			if (iform == null)
			{
				return;
			}
			replay(rc, context, new IndexPageNumberPrefixIterator(iform, offset, iform.getTempFileFullPath()));
		}

		public static void readXMLFromIndexPageNumberSuffix(RenderingContext rc, long offset, XMLContext context)
		{
			IntermediateFormat iform = rc.getIntermediateFormat();
			if (iform == null)
			{
				return;
			}
			replay(rc, context, new IndexPageNumberSuffixIterator(iform, offset, iform.getTempFileFullPath()));
		}

		public static void readXMLFromIndexPageCitationListSeparator(RenderingContext rc, long offset, XMLContext context)
		{
			IntermediateFormat iform = rc.getIntermediateFormat();
			if (iform == null)
			{
				return;
			}
			replay(rc, context, new IndexPageCitationListSeparatorIterator(iform, offset, iform.getTempFileFullPath()));
		}

		public static void readXMLFromIndexPageCitationRangeSeparator(RenderingContext rc, long offset, XMLContext context)
		{
			IntermediateFormat iform = rc.getIntermediateFormat();
			if (iform == null)
			{
				return;
			}
			replay(rc, context, new IndexPageCitationRangeSeparatorIterator(iform, offset, iform.getTempFileFullPath()));
		}

		/// <summary>
		/// run the children of the element the iterator starts on into the context. The
		/// opening element itself is skipped (its content goes where the page number goes);
		/// the iterator stops by itself at the element's end.
		/// </summary>
		private static void replay(RenderingContext rc, XMLContext context, IFIterator iterator)
		{
			try
			{
				FlowReader flow_reader = context.flow_reader;
				if (flow_reader == null)
				{
					Logger.getLogger().info("content of a folio or index page number prefix/suffix cannot be inserted outside a flow or static-content");
					return;
				}
				int depth = context.xml_depth;
				flow_reader.advance(rc, context, iterator, true);
				// the halting end element is not reported, so the skipped start is not matched
				context.xml_depth = depth;
			}
			finally
			{
				iterator.close();
			}
		}
	}
}
