/*
 * Builds the PDF page tree: the root holds intermediate nodes, each with up to
 * PAGES_PER_NODE_IN_PAGE_TREE pages. addPage fills the current subnode and renders it once it is
 * full; a separate TOC subnode takes pages while TOC mode is on. Each page addition also queues
 * images and transparency groups that have not yet been written. Rendered objects collect in
 * _objects, which callers drain through getAndClearUnrenderedPages or getFlushableRenderedObjects,
 * and makePDFObjects finishes the root last.
 */
using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.destinations.pdf
{
    using Primitive = ibex4.destinations.pdf.primitives.Primitive;
    using PrimitiveInteger = ibex4.destinations.pdf.primitives.PrimitiveInteger;
    using ListOfIndirectReferences = ibex4.destinations.pdf.primitives.ListOfIndirectReferences;
    using RenderingContext = ibex4.renderer.RenderingContext;
    using IndirectReference = ibex4.destinations.pdf.primitives.IndirectReference;
    using IWriteableAsPDF = ibex4.interfaces.IWriteableAsPDF;
    using IndirectReferenceStub = ibex4.destinations.pdf.primitives.IndirectReferenceStub;

	internal class PageTree : PDFDictionary
	{
        /// <summary>
        /// Limit on kids per intermediate node; the 34th page rendered in a row closes the current
        /// subnode and starts a new one.
        /// </summary>
        private static int PAGES_PER_NODE_IN_PAGE_TREE = 33;

		private bool _tocMode;
		private ExtendedList<object> _objects = new ExtendedList<object>();
		private ListOfIndirectReferences _kids = new ListOfIndirectReferences();
		private PageTree _subnode;
		/// <summary>
		/// Set only by setTOCLocation, which must run before addPage is called in TOC mode.
		/// </summary>
		private PageTree _tocSubnode;
		private int _pageCount = 0;

		public PageTree(int anumber) : base(anumber)
		{
			addEntry(Names.TYPE, Names.NAME_PAGES);
		}
		
		public void addPage(RenderingContext rc, PDFPage page)
		{
			if (! _tocMode)
			{
				if (_subnode == null)
				{
					_subnode = new PageTree(rc.getNext());
				}
				if (_subnode._kids.size() >= PAGES_PER_NODE_IN_PAGE_TREE)
				{
					renderSubNode(rc);
				}
				// renderSubNode sets _subnode to null, so a fresh node is created here after a
				// full one is closed.
				if (_subnode == null)
				{
					_subnode = new PageTree(rc.getNext());
				}
				_subnode._kids.add(new IndirectReferenceStub(page));
				page.makePDFObjects(rc, _objects, _subnode);

			}
			else
			{
				// TOC pages go to the TOC node with no size limit.
				_tocSubnode._kids.add(new IndirectReferenceStub(page));
				page.makePDFObjects(rc, _objects, _tocSubnode);
			}
			// Counts pages of both kinds; the root's Count uses this total.
			_pageCount++;

			//
			// queue images and transparency groups not yet written for writing
			//
			{
                RenderingContext rc2 = (RenderingContext)rc;
				// Walks all image XObjects after each page; entries already written are skipped,
				// so each one is queued once.
				var a = rc2.getImageToXObjectMap();
                if (! ExtendedMap<object,object>.empty(a))
				{
					var objectsToFlush = rc.getCatalog().getUnwrittenObjects();
					foreach (var kvp in a)
					{
						XObject xObject = (XObject) kvp.Value;
						if (xObject != null && ! xObject.getHasBeenWrittenToFile())
						{
							writeUnwrittenImageOrTransparencyGroup(rc, objectsToFlush, xObject);
							// The dependent object is queued as well; a null or already written
							// one is ignored by the helper.
							writeUnwrittenImageOrTransparencyGroup(rc, objectsToFlush, xObject.getDependendentObject());
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends the XObject's rendered objects to the list, marks it written and frees its data,
		/// so a second call returns early and adds nothing.
		/// </summary>
		public static void writeUnwrittenImageOrTransparencyGroup(RenderingContext rc, ExtendedList<object> unwrittenObjects, XObject xobject)
		{
			if (xobject == null || xobject.getHasBeenWrittenToFile())
			{
				return;
			}

			unwrittenObjects.add_range(xobject.getRenderedObjects(rc));

            xobject.setWrittenToFile(true);

			xobject.freeSpace();
		}

		/// <summary>
		/// Swaps in a new empty list and hands the old one to the caller, so later pages collect
		/// separately.
		/// </summary>
		public ExtendedList<object> getAndClearUnrenderedPages()
		{
			ExtendedList<object> list = _objects;
			_objects = new ExtendedList<object>();
			return list;
		}

		/// <summary> Renders the page tree and its subnodes and collects the rendered, unwritten objects.</summary>
		/// <returns> the rendered objects</returns>
		public ExtendedList<object> makePDFObjects(RenderingContext rc)
		{
			// Collect any pages attached to a subnode.
			renderSubNode(rc);

			// Only the TOC node's own entries are set here, because setTOCLocation already added
			// its stub to the root's kids.
			renderTOCSubNode(rc);

			// Count includes TOC pages, since _pageCount is incremented for them too.
			addEntry(Names.NAME_COUNT, new PrimitiveInteger(_pageCount));
			addEntry(Names.KIDS, _kids);

			_objects.push_back(new RenderedObject(rc, this));

			return _objects;
		}

		public int getPageCount()
		{
			return _pageCount;
		}

		public int getHighestPageNumber()
		{
			return getPageCount() + 1; 
		}

		/// <summary>
		/// Closes the current subnode: sets its Count, Kids and Parent, queues it, and appends a
		/// stub for it to the root's kids.
		/// </summary>
		private void renderSubNode(RenderingContext rc)
		{
			if (_subnode == null)
			{
				return;
			}

			_subnode.addEntry(Names.NAME_COUNT, new PrimitiveInteger(_subnode._kids.size()));
			_subnode.addEntry(Names.KIDS, _subnode._kids);
			_subnode.addEntry(Names.PARENT, new IndirectReference(this));
			_objects.push_back(new RenderedObject(rc, _subnode));

			_kids.add(new IndirectReferenceStub(_subnode));
			_subnode = null;
		}

		private void renderTOCSubNode(RenderingContext rc)
		{
			if (_tocSubnode == null)
			{
				return;
			}

			_tocSubnode.addEntry(Names.NAME_COUNT, new PrimitiveInteger(_tocSubnode._kids.size()));
			_tocSubnode.addEntry(Names.KIDS, _tocSubnode._kids);
			_tocSubnode.addEntry(Names.PARENT, new IndirectReference(this));
			_objects.push_back(new RenderedObject(rc, _tocSubnode));
		}

		public void changeToTOCMode(RenderingContext rc)
		{
			_tocMode = true;

			renderSubNode(rc);
		}

		/// <summary>
		/// Closes any open subnode and then appends the TOC node's stub at this point in the root's
		/// kids, so TOC pages added later still sit at this position in page order.
		/// </summary>
		public void setTOCLocation(RenderingContext rc)
		{
			renderSubNode(rc);

			if (_tocSubnode == null)
			{
				_tocSubnode = new PageTree(rc.getNext());
				_kids.add(new IndirectReferenceStub(_tocSubnode));
			}
		}

		/// <summary>
		/// Splits the pending objects: those that may be written before the end of the job are
		/// returned, and the rest stay in _objects. null is returned when nothing is pending.
		/// </summary>
		public ExtendedList<object> getFlushableRenderedObjects()
		{
			ExtendedList<object> output = new ExtendedList<object>(_objects);
			if (output == null || output.empty())
			{
				return null;
			}

			_objects.clear();
			ExtendedList<object> toFlush = new ExtendedList<object>();
			foreach (RenderedObject o in output)
			{
				if (o.getCanBeWrittenToFileBeforeEndOfJob())
				{
					toFlush.push_back(o);
				}
				else
				{
					_objects.push_back(o);
				}
			}
			return toFlush;
		}
	}
}
