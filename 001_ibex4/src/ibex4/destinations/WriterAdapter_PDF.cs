/*
 * Adapts the renderer's generic writer calls to one PDF page. Each drawing primitive (text runs,
 * empty text placeholders, images, rectangles, paths, lines and clip pushes and pops) is forwarded
 * unchanged to the wrapped PDFPage with its transform, z-index and add flag. Deferred lines go to
 * the document catalog taken from the rendering context instead of to the page.
 */
using System;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations
{

    /// <summary>
    /// Writer adapter whose drawing target is a single PDFPage held for the adapter's lifetime.
    /// </summary>
    internal class WriterAdapter_PDF : WriterAdapter
    {
        /// <summary>
        /// Page that receives every forwarded primitive; only getEmptyTextObjectExistsForId
        /// tolerates it being null.
        /// </summary>
        private PDFPage _page;

        public WriterAdapter_PDF(RenderingContext rc, PDFPage page) 
            : base(rc)
        {
            this._page = page;
        }

        /// <summary>
        /// Answers false when no page is attached, so a null page reads as "no placeholder exists
        /// for this id".
        /// </summary>
        public override Boolean getEmptyTextObjectExistsForId(String id)
        {
            if (_page == null)
            {
                return false;
            }
            else
            {
                return _page.emptyTextObjectExistsForId(id);
            }

        }


        /// <summary>
        /// Registers a placeholder text object under an id on the page;
        /// getEmptyTextObjectExistsForId can then find it by that id.
        /// </summary>
        public override void addEmptyTextObject(Transform transform, String id, Run textObject, int zindex, Boolean add_objects)
        {
            _page.addEmptyTextObject(transform, id, textObject, zindex, add_objects);
        }


        public override void addObject(Transform transform, ForwardReferenceObject forward, int zindex, Boolean add_objects)
        {
            _page.addObject(transform, forward, zindex, add_objects);
        }


        public override void addObject(Transform transform, AbstractImageInvocation invocation, int zindex, Boolean add_objects)
        {
            _page.addObject(transform, invocation, zindex, add_objects);
        }


        public override void addObject(Transform transform, PDFRect forward, int zindex, Boolean add_objects)
        {
            _page.addObject(transform, forward, zindex, add_objects);
        }


        public override void addObject(Transform transform, PDFClippingRectPush push, int zindex, Boolean add_objects)
        {
            _page.addObject(transform, push, zindex, add_objects);
        }


		public override void addObject(Transform transform, PDFBlockContainerClippingRectPush push, int zindex, Boolean add_objects)
        {
            _page.addObject(transform, push, zindex, add_objects);
        }


        public override void addObject(PDFClippingRectPop pop, int zindex, Boolean add_objects)
        {
            _page.addObject(pop, zindex, add_objects);
        }


        public override void addObject(Transform transform, PDFPath pop, int zindex, Boolean add_objects)
        {
            _page.addObject(transform, pop, zindex, add_objects);
        }


        public override void addObject(Transform transform, StraightLine pop, int zindex, Boolean add_objects)
        {
            _page.addObject(transform, pop, zindex, add_objects);
        }


        public override void addObject(Transform transform, Run texto, int zindex, Boolean add_objects)
        {
            _page.addObject(transform, texto, zindex, add_objects);
        }


        public override PrimitiveDictionary getXObjectDictionary()
        {
            return _page.getXObjectDictionary();
        }


        /// <summary>
        /// Deferred lines are document-level, so they go to the catalog and not the page; the line
        /// is silently dropped when the rendering context or its catalog is null.
        /// </summary>
        public override void addDeferredLine(PDFDeferredLine line)
        {
            if (_rc != null)
            {
                Catalog dest = _rc.getCatalog();

                if (dest != null)
                    dest.addDeferredLine(line);
            }
        }


        /// <summary>
        /// PDF output always requests physical font objects.
        /// </summary>
        public override Boolean getCreatePhysicalFontObject()
        {
            return true;
        }
        
	}

}
