/*
 * Dispatches XSL-FO parse events to Tag handlers looked up by element name. The constructor fills
 * two name-to-Tag tables, one for the fo namespace and one for the ibex namespace. startElement
 * picks a table by the element's namespace, strips any prefix and calls the tag's start.
 * endElement finds the tag again by local name, marks the object on top of the context stack as
 * completely loaded and calls the tag's end. Elements with no tag, and elements whose visibility
 * is collapse, are never started, and the rest of their content is skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.logical;
using ibex4.reading;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.xml.tags;
using ibex4.xml.tags.ibex;

namespace ibex4.xml {
	internal class ElementHandler : XMLLoader {
		/// <summary>
		/// Set on the first getAssembler call from the document's rendering context and reused
		/// after that, so the document's RC must be available by then.
		/// </summary>
		private Assembler _cachedAssembler;
		private StringBuilder _bufferForCleanControlCodes = new StringBuilder();
		private ExtendedList<Object> _listForCleanControlCodes = new ExtendedList<Object>();
		private Stack _foStack = new Stack();
		private FODocument_Implementation _document;

		/// <summary>
		/// One Tag instance per element name is created here and reused for every occurrence of
		/// that element in the input.
		/// </summary>
		public ElementHandler(FODocument_Implementation document) {
			_document = document;
			// Add elements that belong to the fo namespace.
			//	There can be more than one namespace table to support different namespaces.
			_elements["block"] = new BlockTag();
			_elements["basic-link"] = new BasicLinkTag();
			_elements["block-container"] = new BlockContainerTag();
			_elements["bidi-override"] = new BidiOverrideTag();
			_elements["character"] = new CharacterTag();
			_elements["color-profile"] = new ColorProfileTag();
			_elements["change-bar-begin"] = new ChangeBarBeginTag();
			_elements["change-bar-end"] = new ChangeBarEndTag();
			_elements["external-graphic"] = new ExternalGraphicTag();
			_elements["declarations"] = new DeclarationsTag();
			_elements["flow"] = new FlowTag();
			_elements["footnote"] = new FootnoteTag();
			_elements["footnote-body"] = new FootnoteBodyTag();
			_elements["float"] = new FloatTag();
			_elements["inline"] = new InlineTag();
			_elements["inline-container"] = new InlineContainerTag();
			_elements["initial-property-set"] = new InitialPropertySetTag();
			_elements["leader"] = new LeaderTag();
			_elements["list-block"] = new ListBlockTag();
			_elements["list-item"] = new ListItemTag();
			_elements["list-item-body"] = new ListItemBodyTag();
			_elements["list-item-label"] = new ListItemLabelTag();
			_elements["marker"] = new MarkerTag();
			_elements["title"] = new TitleTag();
			_elements["table-and-caption"] = new TableAndCaptionTag();
			_elements["table-caption"] = new TableCaptionTag();
			_elements["instream-foreign-object"] = new InstreamForeignObjectTag();
			_elements["page-number"] = new PageNumberTag();
			_elements["page-number-citation"] = new PageNumberCitationTag();
			_elements["page-number-citation-last"] = new PageNumberCitationLastTag();
			_elements["retrieve-marker"] = new RetrieveMarkerTag();
			_elements["retrieve-table-marker"] = new RetrieveTableMarkerTag();
			_elements["scaling-value-citation"] = new ScalingValueCitationTag();
			_elements["table"] = new TableTag();
			_elements["table-body"] = new TableBodyTag();
			_elements["table-header"] = new TableHeaderTag();
			_elements["table-footer"] = new TableFooterTag();
			_elements["table-column"] = new TableColumnTag();
			_elements["table-cell"] = new TableCellTag();
			_elements["table-row"] = new TableRowTag();
			_elements["wrapper"] = new WrapperTag();
			// index
			_elements["index-range-begin"] = new IndexRangeBeginTag();
			_elements["index-range-end"] = new IndexRangeEndTag();
			_elements["index-page-citation-list"] = new IndexPageCitationListTag();
			_elements["index-key-reference"] = new IndexKeyReferenceTag();
			_elements["index-page-number-prefix"] = new IndexPageNumberPrefixTag();
			_elements["index-page-number-suffix"] = new IndexPageNumberSuffixTag();
			_elements["index-page-citation-list-separator"] = new IndexPageCitationListSeparatorTag();
			_elements["index-page-citation-range-separator"] = new IndexPageCitationRangeSeparatorTag();
			// Add elements in the ibex namespace to a different table.
			_ibex_elements["version"] = new IbexVersionTag();
			// This table is consulted only for elements whose namespace the intermediate format
			// reports as the ibex one.
			_ibex_elements["mask"] = new IbexMaskTag();
			_ibex_elements["document-base-url"] = new IbexDocumentBaseURLTag();
			_ibex_elements["custom-counter"] = new IbexCustomCounterTag();
			_ibex_elements["custom-counter-max"] = new IbexCustomCounterMaxTag();
		}

		public FODocument_Implementation getDocument() {
			return _document;
		}

		/// <summary>
		/// Find the element in the element pool table.
		/// </summary>
		/// <param name="namespace_uri"> The namespace URI of the element. </param>
		/// <param name="context"> The current context. </param>
		/// <param name="localname"> The element name without the prefix. </param>
		/// <param name="attrs"> The attributes of the element. </param>
		/// <returns> The tag for the element, or null if there is none </returns>
		private Tag getTag(RenderingContext rc, String namespace_uri, XMLContext context, String localname,
			ExtendedMap<string, string> attrs) {
			// The fo namespace is tested first, so a URI recognised as both would resolve through
			// the fo table; the context and attrs parameters are not used in the lookup.
			var intermediateFormat = rc.getIntermediateFormat();

			if (intermediateFormat.getIsFONamespace(namespace_uri)) {
				String tag_name = XMLHelper.removePrefix(localname);
				return (Tag)_elements[tag_name];
			}

			if (intermediateFormat.getIsIbexNamespace(namespace_uri)) {
				String tag_name = XMLHelper.removePrefix(localname);
				return (Tag)_ibex_elements[tag_name];
			}

			// An element from any other namespace gets no tag, and startElement then treats it as
			// unsupported and skips it.
			return null;
		}

		public void startElement(RenderingContext rc, String namespace_uri, XMLContext context, ExtendedMap<string, string> attrs) {
			Tag t = getTag(rc, namespace_uri, context, context.getLocalName(), attrs);
			bool collapse = false;
			// The visibility check runs only for known elements; an unknown element is skipped
			// with a warning whatever its visibility.
			if (t != null) {
				if (attrs != null) {
					String visible = attrs.get("visibility");
					if (visible != null) {
						// Only the exact lowercase value collapse triggers this, because ==
						// compares strings ordinally; visible, hidden or a differently cased value
						// still starts the tag.
						if (visible == "collapse") {
							// Hide the content. Only show white space.
							t = null; // work around - this tag should never get closed (because it is never opened)
							collapse = true;
						}
					}
				}
			}

			if (t != null) {
				t.start(rc, context, attrs);
			} else {
				// The warning is only for elements that have no tag; collapsed elements do have a
				// tag and are skipped without it.
				if (collapse == false) {
					Logger.getLogger().warning(context.getXMLLocation() + " element '" + context.getLocalName() +
						"' is not a supported XSL-FO element and will be skipped");
				}
				// Both the unknown and the collapsed case skip the rest of the current element on
				// the context's iterator, so none of its children are dispatched.
				context.current_itr.skipRestOfCurrentElement();
			}
		}

		public void endElement(RenderingContext rc, XMLContext context, String unused_moved_to_context_localname) {
			// Unlike getTag, this lookup uses the raw local name and tries the fo table for any
			// namespace; the ibex table is tried only when that lookup fails and the iterator's
			// current namespace is the ibex one.
			Tag t = (Tag)_elements[context.getLocalName()];
			if (t == null) {
				// go lookup name as ibex
				String namespace_uri = context.current_itr.getNamespaceURI();
				IntermediateFormat intermediateFormat = rc.getIntermediateFormat();
				if (intermediateFormat.getIsIbexNamespace(namespace_uri)) {
					t = (Tag)_ibex_elements.getObject(context.getLocalName());
				}
			}

			if (t != null) {
				// The flag is set before t.end so that code run by end already sees the object as
				// completely loaded; peek must return an object here, since its result is used
				// without a null check.
				ObjectWithAttributes owa = context.peek();
				// Consider the element completely loaded
				owa.setCompletelyLoaded(true);
				t.end(rc, context);
			}
		}

		public Assembler getAssembler() {
			if (_cachedAssembler == null) {
				_cachedAssembler = getDocument().getRC().getAssembler();
			}
			return _cachedAssembler;
		}
	}
}
