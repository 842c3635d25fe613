using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.constants;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf.writers {
	/**
		 * Generates a stream for the xobject.  This entails:
		 * <ul>
		 * <li>Layout to a block, if any.</li>
		 * <li>Writers are fired off.</li>
		 * <li>A source of objects is called upon to generate the objects for this
		 * file,</li>
		 * <li>The resources dictionary for this XObject is populated, as the
		 * content typically contain references to it.</li>
		 * <li>The font objects that have not been written are added to a list so
		 * that they may be written in the document root, so when created, the list
		 * is passed to this class too.</li>
		 * <li>Images on the page are also written to this dictionary; this collection
		 * is updated by the rendering process and providing we write to the document root
		 * when we may discover an image, we'll be fine.</li>
		 * </ul>  
		 */
	internal class DeferredLineXObjectWriter {
		/**
		 * @param rc A rendering context, amongst other things, this contains the logical 
		 * page number which will be used
		 * @param stack An area characterisation stack, which should be empty when this
		 * method is called.
		 * @param tstack A transformation stack containing the root transformation. 
		 * @param deferred_line_x_object
		 */
		public void write(RenderingContext rc, AreaStack stack, TransformationStack tstack, PDFDeferredLine deferred_line_x_object, bool add_objects) {
			// Nothing is written without a deferred object or a stack. A null line means the line
			// has already been laid out.
			if (deferred_line_x_object == null || stack == null) {
				return;
			}
			var deferred_line = deferred_line_x_object.getLine();
			if (deferred_line == null) {
				return;// already laid out and ready
			}

			// The current page is rebuilt from the saved page numbers, so page citations on the
			// line resolve against the line's own page.
			var lpn = deferred_line_x_object.getLogicalPageNumber();
			var lp = new LogicalPage(rc, lpn, deferred_line_x_object.getPhysicalPageNumber());
			rc.setCurrentPage(lp);

			var block = layout(rc, lp, deferred_line_x_object, deferred_line);
			writePhysical(rc, stack, tstack, lp, lpn, block, deferred_line, deferred_line_x_object, add_objects);
		}

		/// <summary>
		/// The line is wrapped in a new block that takes over the line's old parent, and each word
		/// is re-parented to the line. Dynamic content and page numbers are resolved before each
		/// word is measured, so widths reflect the resolved text.
		/// </summary>
		private FOBlock layout(RenderingContext rc, LogicalPage page, PDFDeferredLine deferred_line_x_object, FOLine deferred_line) {
			int lidd = deferred_line_x_object.getSavedInlineProgressionDimension();
			var block = new FOBlock(rc);
			block.setParent(deferred_line.getParent());
			deferred_line.setParent(block);
			foreach (InlineLevelNode ilf in deferred_line) {
				ilf.setParent(deferred_line);
				if (ilf is IUpdateWhenDeferredLineWritten) {
					var iudlw = (IUpdateWhenDeferredLineWritten)ilf;
					// we're here to use things like MarkerReferences remaining after the have in fact been resolved !
					iudlw.setHasDynamicContent(true);
					iudlw.updateDynamicContent(rc);
				}
				else if (ilf is FOPageNumber) {
					var fopn = (FOPageNumber)ilf;
					fopn.resolve(rc, deferred_line_x_object.getLogicalPageNumber());
				}
				if (ilf is PCDATA) {
					var ilfp = (PCDATA)ilf;
					ilfp.applyTextTransform();
				}
				ilf.calculateWidth(rc, null);
			}
			// The line width is recomputed only after every word has been measured again.
			deferred_line.allocation_ipd = deferred_line.recalculateWidth();
			block.push_back_formatted_element(deferred_line);
			// The adjustment is taken from the left offset before leaders are expanded and the
			// words are aligned and positioned.
			deferred_line.setDeferrmentAdjustment(deferred_line.content_offset_left_edge);
			var last_line_in_para = deferred_line_x_object.getIsLastLineInPara();
			deferred_line.ExpandLeadersThenAlignThenPositionWords(rc, block, last_line_in_para);
			return block;
		}

		/// <summary>
		/// The block is written into a new PDFPage whose content and resources are then moved into
		/// the XObject. That page is numbered with the catalog's PDF object number for the logical
		/// page.
		/// </summary>
		public void writePhysical(RenderingContext rc, AreaStack stack, TransformationStack tstack, LogicalPage page, int logicalPageNumber, BlockLevelNode block, FOLine deferredLine, PDFDeferredLine xo, bool add_objects) {
			var pdfxo = new PDFDeferredLineXObject(xo.getLogicalPageNumber(), xo.getObjectNumber(), deferredLine);
			var pdfPage = new PDFPage(page, rc);

			WriterAdapter wa = new WriterAdapter_PDF(rc, pdfPage);

			var cat = rc.getCatalog();
			int lpn = cat.getPDFObjectNumberForLogicalPage(logicalPageNumber);
			pdfPage.setNumber(lpn);

			// The order is: write the content, initialise the XObject, populate the resources,
			// then copy the page content onto the XObject's stream.
			WriterFactory.write(wa, stack, tstack, block, add_objects, epass_type.normal);
			pdfxo.initContent();

			var uses = new UsedFontCollection();

			var resources = pdfPage.getResourcesDictionary();
			var procset = resources.getProcSet();
			pdfPage.populateResourcesDictionary(rc, procset, uses);

			var d = rc.getDocument();
			var dcs = d.getDocumentColorSpace();
			pdfPage.writePageContentOntoStream(rc, pdfxo, procset, dcs, true);

			pdfPage.writeUnwrittenFontsToObjectList(rc, uses);
			pdfPage.addExtendedGraphicsStateToUnwritten(rc, cat.getUnwrittenObjects());
			// top up page with objects for this page and deposit into main document.
			if (!procset.isEmpty()) {
				resources.addEntry(Names.PROCSET, procset);
			}
			if (!resources.getIsEmpty()) {
				pdfxo.addEntry(Names.RESOURCES, resources);
			}
			// the deferred line x object
			var pferred = new RenderedObject(rc, pdfxo);
			cat.getUnwrittenObjects().push_back(pferred);
		}
	}
}
