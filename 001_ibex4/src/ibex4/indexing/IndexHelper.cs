/*
 * Builds the inline text of an index page citation list. generate first calls preprocessing, which
 * collects the cited physical pages for each index key reference from matching index entries and
 * closed index ranges. generate then runs the IndexPageCitationList merge steps chosen by the
 * grouping-separation and merge properties, and sorts the merged citations. generate_InlineContent
 * then writes each citation in order: a separator, then a pushed wrapper inline holding prefixes,
 * the formatted page number or range, and suffixes, which is popped before the next citation.
 */
using ibex4.utils;
using ibex4.bidi;
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.xml;
using ibex4.xml.tags;

namespace ibex4.indexing;

using Catalog = ibex4.destinations.pdf.Catalog;
using static ibex4.utils.helpers.IntHelper;
internal class IndexHelper {
	
	/// <summary>
	/// Maps the physical page to the catalog's logical page number, then formats that number with
	/// the number format recorded for the citation's page sequence, so pages from different
	/// sequences can be numbered in different styles.
	/// </summary>
	private string getNumberFormattedWithContainingPageSequence(RenderingContext rc, long containing_page_sequence_ono, int page_number) {
		
		Catalog catalog = rc.getCatalog();
		int logical_page_number = catalog.getLogicalPageNumberFromPhysical(page_number);
		string current_number_format = rc.getNumberFormatForPageSequence(containing_page_sequence_ono);
		string number = formatNumberMaybeRoman(
			rc, 
			current_number_format, 
			logical_page_number);
		return number;
	}
	
	/// <summary>
	/// The PCDATA is parented to the element on top of the context stack before text is appended,
	/// so bidi types are resolved for the page-number text before it joins the current text
	/// destination.
	/// </summary>
	private void addWord(RenderingContext rc, XMLContext context, string text) {
		PCDATA pcdata = new PCDATA(rc);
		pcdata.setParent(context.peek());
		pcdata.append(text, rc.getBidiTypeResolver());
		Tag.appendInlineToCurrentTextDestination(context, pcdata);
	}
	
	/// <summary>
	/// Returns null when the enclosing element cannot hold inline children, and generate then emits
	/// nothing. The foreach casts every entry to FOIndexKeyReference.
	/// </summary>
	private IndexPageCitationList preprocessing(RenderingContext rc, 
		XMLContext context, 
		FOIndexPageCitationList fo_index_page_citation_list,
		ExtendedList<BlockOrInlineLevelNode> entries) {

		ObjectWithAttributes containing_block_or_inline = context.peek();
		if (!containing_block_or_inline.getCanContainInlineLevelChildren()) {
			Logger.getLogger().info(
				"found a index-page-citation-list at " + fo_index_page_citation_list.getXMLLocation()
				+ " inside an element which cannot contain inline elements");
			return null;
		}

		IndexPageCitationList index_page_citation_list = new IndexPageCitationList();
		foreach (FOIndexKeyReference fo_index_key_reference in entries) {
			// A key reference is skipped, adding no citations, when it has no ref-index-key, when
			// the key is empty, or when no index entries exist for the key.
			if (!fo_index_key_reference.GetHasProperty(PropertyId.REF_INDEX_KEY)) {
				Logger.getLogger().warning("index-key-reference at " + fo_index_key_reference.getXMLLocation() + " has no ref-index-key attribute");
				continue;
			}

			string index_key_reference_key = fo_index_key_reference.get(PropertyId.REF_INDEX_KEY).getSpecifiedWithUnits();
			if (StringHelper.empty(index_key_reference_key)) {
				continue;
			}

			ExtendedList<object> entries_for_key = rc.getIndexEntriesForIndexKey(index_key_reference_key);
			if (ExtendedList<object>.empty(entries_for_key)) {
				continue;
			}
			
			// Keyed by physical page number, so this key reference cites each page at most once.
			IbexSortedList local_citations = new IbexSortedList();
			
			foreach (AbstractIndexingObject abs_indexing_object in entries_for_key) {
				if (abs_indexing_object is IndexEntry) {
					IndexEntry ie = (IndexEntry)abs_indexing_object;

					// The first entry that claims a page keeps it, including its index_class and
					// page sequence; later entries or ranges covering that page are ignored.
					if (local_citations.ContainsKey(ie.page_number_physical)) {
						continue;
					}

					CitedPage cited_page = new CitedPage();
					cited_page.creating_index_key_reference = fo_index_key_reference;
					cited_page.page_number_physical = ie.page_number_physical;
					cited_page.index_class = ie.index_class;
					cited_page.containing_page_sequence_ono = ie.containing_page_sequence_ono;
					cited_page.containing_page_sequence_header_offset = ie.containing_page_sequence_header_offset;
					local_citations.Add(cited_page.page_number_physical, cited_page);
				}

				if (abs_indexing_object is IndexEntryRangeBegin) {
					IndexEntryRangeBegin ieb = (IndexEntryRangeBegin)abs_indexing_object;
					// An unclosed range has no end page, so it is skipped with a warning instead
					// of being expanded.
					if (!ieb.closed) {
						Logger.getLogger().warning("index-entry-range-begin at " + ieb.xml_location + " did not find the corresponding ending entry");
						continue;
					}

					// Expands the range inclusively, one citation per page: start 4 and end 6 add
					// pages 4, 5 and 6, leaving any already present untouched. If end is below
					// start, nothing is added.
					int i = ieb.page_number_physical_start;
					while (true) { // add pages of range into citations
						if (i > ieb.page_number_physical_end) {
							break;
						}

						if (local_citations.ContainsKey(i)) {
							i++;
							continue;
						}

						CitedPage cited_page = new CitedPage();
						cited_page.creating_index_key_reference = fo_index_key_reference;
						cited_page.page_number_physical = i;
						cited_page.index_class = ieb.index_class;
						cited_page.containing_page_sequence_ono = ieb.containing_page_sequence_ono;
						cited_page.containing_page_sequence_header_offset = ieb.containing_page_sequence_header_offset;
						local_citations.Add(cited_page.page_number_physical, cited_page);

						i++;
					}
				}
			}

			// Only key references that gained at least one page are recorded. Each carries its FO
			// object number and the citations keyed by page.
			if (!IbexSortedList.empty(local_citations)) {
				IndexKeyReference index_key_reference = new IndexKeyReference();
				index_key_reference.index_key_reference_number = fo_index_key_reference.getObjectNumber();
				index_key_reference.key = index_key_reference_key;
				index_key_reference.page_references = local_citations;
				index_page_citation_list.addPageReference(index_key_reference);
			}
		}
		
		return index_page_citation_list;
	}

	public void generate(RenderingContext rc, 
		XMLContext context, 
		FOIndexPageCitationList fo_index_page_citation_list,
		ExtendedList<BlockOrInlineLevelNode> entries) {

		// Null or empty entries produce no output at all.
		if (entries == null || entries.empty()) {
			return;
		}


		IndexPageCitationList index_page_citation_list = preprocessing(rc, context, fo_index_page_citation_list, entries);
		if (index_page_citation_list == null) {
			return;
		}
		index_page_citation_list.setIndexKeyReferenceNumbers(fo_index_page_citation_list);
		
		string index_key_reference_grouping_separation 
			= fo_index_page_citation_list.get(PropertyId.INDEX_KEY_REFERENCE_GROUPING_SEPARATION).getSpecifiedWithUnits();
		string merge_page_number_cite_lists 
			= fo_index_page_citation_list.get(PropertyId.MERGE_PAGE_NUMBER_CITE_LISTS).getSpecifiedWithUnits();

		// "leave-separate" and every other grouping value select different cross-reference merge
		// steps. In both branches, sequential pages are merged only when
		// merge-page-number-cite-lists is "merge".
		if ("leave-separate".Equals(index_key_reference_grouping_separation)) {
			index_page_citation_list.mergePagesAcrossIndexKeyReferences_LeaveSep(fo_index_page_citation_list);
			if ("merge".Equals(merge_page_number_cite_lists)) { // merge
				index_page_citation_list.StepB_MergeSequentialPageNumbers(fo_index_page_citation_list);
			}
		} else { // do not leave separate
			index_page_citation_list.mergePagesAcrossIndexKeyReferences_Merge(fo_index_page_citation_list);
			if ("merge".Equals(merge_page_number_cite_lists)) { // merge
				index_page_citation_list.StepB_MergeSequentialPageNumbers(fo_index_page_citation_list);
			}
		}
		// Sorts the merged list in place; generate_InlineContent writes citations in this order.
		index_page_citation_list.getMergedPageReferences().Sort(new ibex4.utils.CitedPageComparer());

		
		
		generate_InlineContent(rc, context, fo_index_page_citation_list, index_page_citation_list);
		

	}

	public void generate_InlineContent(RenderingContext rc, XMLContext context, FOIndexPageCitationList fo_index_page_citation_list,
		IndexPageCitationList index_page_citation_list) {

		// Suppresses the separator before the first citation only.
		bool first_time = true;
		
		// Default separator is a comma followed by a space; the comma keeps with the previous
		// character within the line, so a line break cannot put it at the start of a line.
		ExtendedMap<string, string> comma_property_set = new ExtendedMap<string, string>();
		comma_property_set["character"] = StringHelper.make(',');
		comma_property_set["keep-with-previous.within-line"] = "always";
		ExtendedMap<string, string> space_property_set = new ExtendedMap<string, string>();
		space_property_set["character"] = StringHelper.make(' ');

		ObjectWithAttributes containing_block_or_inline = context.peek();
		
		IntermediateFormat intermed = rc.getIntermediateFormat();


		FOIndexPageCitationListSeparator list_sep = fo_index_page_citation_list.getListSeparator();
		FOIndexPageCitationRangeSeparator range_sep = fo_index_page_citation_list.getRangeSeparator();

		BidiTypeResolver ubtr = rc.getBidiTypeResolver();
		foreach (CitedPage cited_page in index_page_citation_list.getMergedPageReferences()) {

			if (first_time) {
				first_time = false;
			} else { // add separator between citations
				// Without an explicit list separator, the comma and space are written as two
				// separate FOCharacters parented to the enclosing element. The ' ' fallback
				// applies only if the "character" property is missing or empty.
				if (list_sep == null) {
					FOCharacter comma = new FOCharacter(rc);
					comma.setProperties_ZOrder_Parent(comma_property_set, context, true);
					comma.setParent(containing_block_or_inline);
					char the_comma_char = ' ';
					if (comma_property_set.ContainsKey("character")) {
						string comma_char = comma_property_set.get("character");
						if (!StringHelper.empty(comma_char)) {
							the_comma_char = StringHelper.first_char(comma_char);
						}
					}
					comma.appendCharacter(the_comma_char, ubtr);
					Tag.appendInlineToCurrentTextDestination(context, comma);

					FOCharacter space = new FOCharacter(rc);
					space.setProperties_ZOrder_Parent(space_property_set, context, true);
					space.setParent(containing_block_or_inline);
					char the_space_char = ' ';
					if (space_property_set.ContainsKey("character")) {
						string space_char = space_property_set.get("character");
						if (!StringHelper.empty(space_char)) {
							the_space_char = StringHelper.first_char(space_char);
						}
					}
					space.appendCharacter(the_space_char, ubtr);
					Tag.appendInlineToCurrentTextDestination(context, space);
					first_time = false;
				} else {
					// With an explicit separator, its markup is replayed into the context from the
					// byte offset stored for it.
					FolioPrefixHelper.readXMLFromIndexPageCitationListSeparator(rc, list_sep.getByteOffset(), context);
				}
			}

			// Each citation gets its own wrapper inline, copying attributes from the key reference
			// that created it, so prefix, number and suffix share that formatting.
			FOInline page_citation_wrapper_inline = new FOInline(rc);
			page_citation_wrapper_inline.setProperties_ZOrder_Parent(null, context, true);
			
			if (cited_page.creating_index_key_reference != null) {
				page_citation_wrapper_inline.appendAttributesFrom(cited_page.creating_index_key_reference);
			}
			// Must be paired with the popWrapper at the end of the loop body; otherwise later
			// separators and citations would nest inside this wrapper.
			context.pushWrapper(page_citation_wrapper_inline);

			// The key reference's own prefix comes first, before the folio prefix of the cited
			// page's sequence.
			if ((cited_page.creating_index_key_reference != null) && 
				!cited_page.creating_index_key_reference.empty()) {
				FOIndexPageNumberPrefix prefix = cited_page.creating_index_key_reference.getPrefix();
				if (prefix != null) {
					FolioPrefixHelper.readXMLFromIndexPageNumberPrefix(rc, prefix.getByteOffset(), context);
				}
			}

			// The folio prefix is found through the page-sequence header stored in the citation,
			// so each page uses the prefix of the sequence that contains it.
			IntermediateFormatHeader page_seq_header = intermed.getPageSeqHeaderWithOffset(cited_page.containing_page_sequence_header_offset);
			if (page_seq_header != null) {
				IntermediateFormatHeader folio_prefix_header = IntermediateFormat.getChildFolioPrefixHeader(page_seq_header);
				if (folio_prefix_header != null) {
					FolioPrefixHelper.readXMLFromFolioPrefix(rc, folio_prefix_header.byte_offset, context);
				}
			}

			// add the word
			if (cited_page.is_range) {
				string number_start_of_range 
					= getNumberFormattedWithContainingPageSequence(rc, cited_page.containing_page_sequence_ono, cited_page.page_number_physical);
				addWord(rc, context, number_start_of_range);

				if (range_sep == null) {
					addWord(rc, context, "-");
				} else {
					FolioPrefixHelper.readXMLFromIndexPageCitationRangeSeparator(rc, range_sep.getByteOffset(), context);
				}
				
				string number_end_of_range 
					= getNumberFormattedWithContainingPageSequence(rc, cited_page.containing_page_sequence_ono, cited_page.end_of_range);
				addWord(rc, context, number_end_of_range);
			} else {
				string number 
					= getNumberFormattedWithContainingPageSequence(rc, cited_page.containing_page_sequence_ono, cited_page.page_number_physical);
				addWord(rc, context, number);
			}

			// Suffixes are written in mirror order to the prefixes: the folio suffix first, then
			// the key reference's suffix.
			IntermediateFormatHeader folio_suffix_header = IntermediateFormat.getChildFolioSuffixHeader(page_seq_header);
			if (folio_suffix_header != null) {
				FolioPrefixHelper.readXMLFromFolioSuffix(rc, folio_suffix_header.byte_offset, context);
			}

			if ((cited_page.creating_index_key_reference != null) && 
				!cited_page.creating_index_key_reference.empty()) {
				FOIndexPageNumberSuffix suffix = cited_page.creating_index_key_reference.getSuffix();
				if (suffix != null) {
					FolioPrefixHelper.readXMLFromIndexPageNumberSuffix(rc, suffix.getByteOffset(), context);
				}
			}

			// Closes this citation's wrapper, so the next separator is appended at the enclosing
			// element's level.
			context.popWrapper();
		}
	}
}
