/*
 * Builds one PDF page dictionary and its content stream from a laid-out logical page. Drawable
 * items (text runs, images, paths, rectangles, lines, clipping and transform markers) reach the
 * page through the addObject overloads, which file them into one list per z-index. Clipping pushes
 * and pops, and transform pops, are appended to every existing list rather than to one.
 * makePDFObjects drives the writers over the page's regions, serializes the collected lists into a
 * content stream, and fills the /Resources dictionary with fonts, images, patterns, shadings and
 * graphics states. It then adds annotations, the page boxes and an optional transparency group,
 * and appends the resulting objects to the caller's output list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.imageloaders;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// A /Type /Page dictionary that also serves as the collecting target while a page is rendered.
    /// The lists filled through addObject are later read by writePageContentOntoStream and
    /// addImageReferencesToXObjectDictionary, so items must be added before those methods run.
    /// </summary>
    internal class PDFPage : PDFDictionary
    {
       /// <summary>
       /// Property keys passed to GetHasProperty and get on the logical page or page reference
       /// area; the numbers are used only as lookup keys here.
       /// </summary>
       private const short REGION_NAME = 217;
       private const short BACKGROUND_TRAITS = 27;
       private const short BLEED_MARGIN_BOTTOM = 300;
       private const short BLEED_MARGIN_LEFT = 301;
       private const short BLEED_MARGIN_TOP = 302;
       private const short BLEED_MARGIN_RIGHT = 303;
       private const short TRIM_MARGIN_BOTTOM = 305;
       private const short TRIM_MARGIN_LEFT = 306;
       private const short TRIM_MARGIN_TOP = 307;
       private const short TRIM_MARGIN_RIGHT = 308;
       private const short PDFX_OVERPRINT_STROKING = 310;
       private const short PDFX_OVERPRINT_NON_STROKING = 311;

       /// <summary>
       /// Created lazily by addEmptyTextObject; while it is null, emptyTextObjectExistsForId
       /// answers false for every id.
       /// </summary>
       private ExtendedMap<object, object> _emptyTextObjectsById;
       /// <summary>
       /// Created only when a PDF/X file is being produced (see populateResourcesDictionary);
       /// otherwise it stays null, and makePDFObjects and addExtendedGraphicsStateToUnwritten skip
       /// it.
       /// </summary>
       private ExtendedGraphicsState _extendedGraphicsState;

       private readonly RenderingContext _rc;

       /// <summary>
       /// Holds the clipping pushes that are currently open, so that a z-index list created later
       /// can be seeded with them by getWriteablesForZIndex; clipping pops remove entries.
       /// </summary>
       private readonly Stack _clipping_region_stack = new Stack();

       /// <summary>
       /// Becomes the page's /Resources entry, but only if something was added to it by the end of
       /// makePDFObjects.
       /// </summary>
       private readonly primitives.ResourcesDictionary _resourcesDictionary = new primitives.ResourcesDictionary();

       /// <summary>
       /// Sub-dictionaries that populateResourcesDictionary attaches to /Resources under XObject,
       /// Pattern, Shading and ExtGState, each only when it is non-empty.
       /// </summary>
       private readonly primitives.PrimitiveDictionary _xobject_dictionary = new primitives.PrimitiveDictionary();
       private readonly primitives.PrimitiveDictionary _patternResources = new primitives.PrimitiveDictionary();
       private readonly primitives.PrimitiveDictionary _shadingDictionary = new primitives.PrimitiveDictionary();
       private readonly primitives.PrimitiveDictionary _gstateDictionary = new primitives.PrimitiveDictionary();

       /// <summary>
       /// Drawable items keyed by z-index; every key owns its own ordered list, and the content
       /// stream writes the lists one after another in the map's enumeration order.
       /// </summary>
       private readonly ExtendedMap<int, ListOfWritables> _writeables_by_index = new ExtendedMap<int, ListOfWritables>();

        /// <summary>
        /// Only the rendering context is kept; the source page is read again later through
        /// rc.getLogicalPage().
        /// </summary>
        public PDFPage(LogicalPage source, RenderingContext rc)
        {
            _rc = rc;
            addEntry( Names.TYPE, Names.PAGE );
        }

        public primitives.ResourcesDictionary getResourcesDictionary()
        {
            return _resourcesDictionary;
        }

        public RenderingContext getRC()
        {
            return _rc;
        }

        /// <summary>
        /// Renders the current logical page and emits its PDF objects into objs, in this order: the
        /// PDF/X graphics state if there is one, the content stream, the /Annots array if needed,
        /// and finally this page dictionary. parent becomes the /Parent reference. If the page has
        /// no viewport or reference area, the method returns after the writer passes and adds
        /// nothing to objs.
        /// </summary>
        public void makePDFObjects( RenderingContext rc, ExtendedList<object> objs, PDFObject parent )
        {
            WriterAdapter adapter = new WriterAdapter_PDF( rc, this );
            LogicalPage page = rc.getLogicalPage();
            PageReferenceArea pra = page.getPageReferenceArea();
            DocumentBase document = rc.getDocument();

            // The area and transformation stacks are shared by every writer call below; each push
            // must be matched by a pop in reverse order.
            AreaStack area_stack = new AreaStack();
            TransformationStack transformation_stack = new TransformationStack();

            area_stack.push( page );
            transformation_stack.pushIdentity( page );

            bool add_objects = true;

            // Only a reference area that carries the REGION_NAME property gets a region pass,
            // which collects ids and index keys before the document is written.
            if ( pra != null && pra.GetHasProperty( REGION_NAME ) )
            {
               writers.RegionWriter rw = new writers.RegionWriter();
               rw.collectIdsAndIndexKeys( adapter, area_stack, transformation_stack, pra, add_objects );
            }

            // The document-level writer runs before the viewport check, so its pass happens even
            // when the page itself is not shown.
            if ( document != null )
            {
               writers.PDFRootWriter rw = new writers.PDFRootWriter();
               rw.write( adapter, area_stack, transformation_stack, document, add_objects, epass_type.normal );
            }

            PageViewportArea pa = page.getPageViewportArea();
            // Without a viewport area or a reference area there is nothing to place, so no
            // content, resources or page entries are produced.
            if ( pa == null || pra == null ) // don't show      
               return;

            Transform page_transform = TransformationHelper.makeAllocationTransform( transformation_stack, pa );
            transformation_stack.push( page_transform );

            // Before the background is drawn, the page copies its allocation and content
            // dimensions from the viewport area, so the background writer sizes it by the
            // viewport.
            if ( page.GetHasProperty( BACKGROUND_TRAITS ) )
            {
               page.calcBackgroundTraits();
               bool writeBackgroundColor = false;

               page.allocation_block_progression_dimension = pa.allocation_block_progression_dimension;
               page.allocation_ipd = pa.allocation_ipd;
               page.content_block_progression_dimension = pa.content_block_progression_dimension;
               page.content_ipd = pa.content_ipd;

               adapter.writeBackground( area_stack, transformation_stack, page, writeBackgroundColor, add_objects );
            }

            // The reference area needs both an allocation transform and a content transform; they
            // are pushed in that order so the regions are placed relative to the content
            // rectangle.
            Transform pra_allocation_transform = TransformationHelper.makeAllocationTransform( transformation_stack, pra );
            transformation_stack.push( pra_allocation_transform );

            Transform pra_content_transform = TransformationHelper.makeContentTransform( transformation_stack, pra );
            transformation_stack.push( pra_content_transform );

            ExtendedList<object> used_regions = page.getUsedRegions();
            writers.WriterFactory.writeGenericList( adapter, area_stack, transformation_stack, used_regions, add_objects,
                  epass_type.normal );

            // The pops mirror the three pushes in reverse; area_stack.pop removes the page pushed
            // at the start.
            transformation_stack.pop(); // pra_content_transform
            transformation_stack.pop(); // pra_allocation_transform
            transformation_stack.pop(); // page_transform             
            area_stack.pop();

            // Runs after all regions have been written, so annotation placement records already
            // hold their final transforms before they are turned into corners and cleared.
            releaseWordsHeldByTextObjectPlacementRecords( rc );

            primitives.ProcSet procset = new primitives.ProcSet();
            // The content stream is serialized here, before the resources are gathered; it is
            // numbered from rc.getNext().
            PDFDictionaryWithStream pageContentWithLength = makePageContent( rc, procset );

            UsedFontCollection usedFonts = new UsedFontCollection();

            populateResourcesDictionary( rc, procset, usedFonts );

            if ( procset.size() > 0 )
            {
               _resourcesDictionary.addEntry( Names.PROCSET, procset );
            }


            if ( !_resourcesDictionary.getIsEmpty() )
            {
               addEntry( Names.RESOURCES, _resourcesDictionary );
            }

            if ( _extendedGraphicsState != null )
            {
               objs.push_back( new RenderedObject( rc, _extendedGraphicsState ) );
            }

            objs.push_back( new RenderedObject( rc, pageContentWithLength ) );

            makePDFObjectsForAnnotations( rc, objs );

            writeUnwrittenFontsToObjectList( rc, usedFonts );

            // The MediaBox starts at the origin, and its size is the non-rotatable area divided by
            // 1000; for example, a width of 595000 and a height of 842000 give [0 0 595 842].
            float[] d = new float[] {0, 0, page.nonrotateablearea.width / 1000f, page.nonrotateablearea.height / 1000f};

            addEntry( Names.MEDIABOX, new primitives.PrimitiveArrayOfFloats( d ) );
            // For PDF/X or PDF/A output, the BleedBox and TrimBox are derived from the MediaBox;
            // otherwise a transparency group is added only when transparent images were used.
            if ( rc.getCreatingPDFXFile() || rc.getCreatingPDFAFile() )
            {
               /* 4.1.2 BleedBox Attribute */
               float[] bleedBox = (float[]) d.Clone();
               // Each non-zero bleed margin is divided by 1000 and applied to one slot of the
               // copy. Left raises slot 0, right lowers slot 2, bottom lowers slot 3 and top
               // raises slot 1. For example, [0 0 595 842] with left 10000 and right 10000 becomes
               // [10 0 585 842].
               int left = page.get( BLEED_MARGIN_LEFT ).getMps( page );
               int right = page.get( BLEED_MARGIN_RIGHT ).getMps( page );
               int bottom = page.get( BLEED_MARGIN_BOTTOM ).getMps( page );
               int top = page.get( BLEED_MARGIN_TOP ).getMps( page );
               if ( left != 0 )
               {
                  float a = (float) left / 1000f;
                  bleedBox[ 0 ] += a;
               }
               if ( right != 0 )
               {
                  float a = (float) right / 1000f;
                  bleedBox[ 2 ] -= a;
               }
               if ( bottom != 0 )
               {
                  float a = (float) bottom / 1000f;
                  bleedBox[ 3 ] = bleedBox[ 3 ] - a;
               }
               if ( top != 0 )
               {
                  float a = (float) top / 1000f;
                  bleedBox[ 1 ] += a;
               }
               addEntry( Names.BLEED_BOX, new primitives.PrimitiveArrayOfFloats( bleedBox ) );
               /* 4.1.3 TrimBox Attribute */
               float[] trimBox = (float[]) bleedBox.Clone();
               left = page.get( TRIM_MARGIN_LEFT ).getMps( page );
               right = page.get( TRIM_MARGIN_RIGHT ).getMps( page );
               bottom = page.get( TRIM_MARGIN_BOTTOM ).getMps( page );
               top = page.get( TRIM_MARGIN_TOP ).getMps( page );
               if ( left != 0 )
               {
                  float a = (float) left / 1000f;
                  trimBox[ 0 ] += a;
               }
               if ( right != 0 )
               {
                  float a = (float) right / 1000f;
                  trimBox[ 2 ] -= a;
               }
               if ( bottom != 0 )
               {
                  float a = (float) bottom / 1000f;
                  trimBox[ 3 ] -= a;
               }
               if ( top != 0 )
               {
                  float a = (float) top / 1000f;
                  trimBox[ 1 ] += a;
               }
               addEntry( Names.TRIM_BOX, new primitives.PrimitiveArrayOfFloats( trimBox ) );
            }
            else
            {
               if ( rc.getTransparentImagesUsed() )
               {
                  PDFGroupEntry transGroup = new PDFGroupEntry();
                  transGroup.addEntry( Names.S, Names.TRANSPARENCY )
                     .addEntry( Names.CS, new primitives.IndirectReference( rc.getDefaultColorSpace() ) )
                     .addEntry( Names.I, primitives.PrimitiveBoolean.True ) // only true/false allowed
                     .addEntry( Names.K, primitives.PrimitiveBoolean.True ); // only true/false allowed
                  transGroup.addEntry( Names.K, primitives.PrimitiveBoolean.False );
                  addEntry( Names.GROUP, transGroup );
               }
            }
            // /Contents points at the stream built above, and /Parent at the page tree node that
            // the caller supplied.
            addEntry( Names.CONTENTS, new primitives.IndirectReference( pageContentWithLength ) );
            addEntry( Names.PARENT, new primitives.IndirectReference(parent) );

            // The page dictionary is appended last, after the objects it refers to.
            objs.push_back( new RenderedObject( rc, this ) );

            usedFonts.writeUnwrittenFontsToObjectList( rc );

        }

       /// <summary>
       /// Fills the /Resources dictionary from what the collected lists reference. For PDF/X
       /// output, it creates a numbered ExtGState whose OP and op flags come from page properties.
       /// Otherwise, it maps the catalog's default ICC colour space, when one exists, under
       /// DefaultRGB. It then collects fonts from every z-index list, adds image, pattern and
       /// shading references, and attaches each sub-dictionary only if it is non-empty.
       /// </summary>
       public void populateResourcesDictionary(RenderingContext rc, primitives.PrimitiveArrayExpandable procset, UsedFontCollection usedFonts)
       {
          if ( rc.getCreatingPDFXFile() )
          {
             _extendedGraphicsState = new ExtendedGraphicsState();
             // The state gets its own object number here, because it is written as a separate
             // indirect object and referenced from the ExtGState dictionary.
             _extendedGraphicsState.setNumber( rc.getNext() );

             // Each overprint flag is written explicitly as true or false, so the state always
             // carries both entries.
             if ( pdfxOverprintStroking( rc ) )
             {
                _extendedGraphicsState.addEntry( Names.OVERPRINT_STROKING, primitives.PrimitiveBoolean.True );
             }
             else
             {
                _extendedGraphicsState.addEntry( Names.OVERPRINT_STROKING, primitives.PrimitiveBoolean.False );
             }

             if ( pdfxOverprintNonStroking( rc ) )
             {
                _extendedGraphicsState.addEntry( Names.OVERPRINT_NON_STROKING, primitives.PrimitiveBoolean.True );
             }
             else
             {
                _extendedGraphicsState.addEntry( Names.OVERPRINT_NON_STROKING, primitives.PrimitiveBoolean.False );
             }

             if ( rc.getCreatingPDFXFile() )
             {
                _gstateDictionary.addEntry( Names.GS_PDFX, new primitives.IndirectReference( _extendedGraphicsState ) );
             }

             _resourcesDictionary.addEntry( Names.EXTGSTATE, _gstateDictionary );
          }
          else
          {
             primitives.PrimitiveDictionary colorspace_dictionary = new primitives.PrimitiveDictionary();
             PDFObject icc_colorspace_dictionary = rc.getCatalog().getDefaultICCColorSpace();
             if ( icc_colorspace_dictionary != null )
             {
                primitives.Name nm = new primitives.Name( "CS" + icc_colorspace_dictionary.getNumber().ToString() );
                nm = Names.DEFAULTRGB;
                colorspace_dictionary.addEntry( nm, new primitives.IndirectReference( icc_colorspace_dictionary ) );
                _resourcesDictionary.addEntry( Names.COLORSPACE, colorspace_dictionary );
             }
          }

          // Fonts are gathered from every z-index list, so one font used at several depths still
          // lands in the single collection that makeDictionary turns into /Font.
          foreach ( KeyValuePair<int, ListOfWritables> kvp in _writeables_by_index )
          {
             ListOfWritables lowt = kvp.Value;
             usedFonts.addFontsUsedByObjects( rc, lowt );
          }

          // This also fills procset with the image procedure names and fills the XObject,
          // ExtGState, Pattern and Shading sub-dictionaries, so it must run before the emptiness
          // checks below.
          addImageReferencesToXObjectDictionary( rc, procset );

          if ( !usedFonts.isEmpty() )
             _resourcesDictionary.addEntry( Names.FONT, usedFonts.makeDictionary( rc ) );

          if ( !_xobject_dictionary.getIsEmpty() )
             _resourcesDictionary.addEntry( Names.NAME_XOBJECT, _xobject_dictionary );

          if ( !_gstateDictionary.getIsEmpty() )
             _resourcesDictionary.addEntry( Names.EXTGSTATE, _gstateDictionary );

          if ( !_patternResources.getIsEmpty() )
             _resourcesDictionary.addEntry( Names.PATTERN, _patternResources );

          if ( !_shadingDictionary.getIsEmpty() )
             _resourcesDictionary.addEntry( Names.SHADING, _shadingDictionary );

          if ( !procset.isEmpty() )
             _resourcesDictionary.addEntry( Names.PROCSET, procset );
       }
        

       /// <summary>
       /// Allocates a new numbered stream object and writes all collected page content into it,
       /// using the document's colour space to set up the text state.
       /// </summary>
       public PDFDictionaryWithStream makePageContent( RenderingContext rc, primitives.ProcSet procset )
       {
          PDFDictionaryWithStream page_content_unique_references = new PDFDictionaryWithStream( rc.getNext() );

          DocumentBase document = rc.getDocument();
          eDocumentColorSpace cs = document.getDocumentColorSpace();
          writePageContentOntoStream( rc, page_content_unique_references, procset, cs, false );
          return page_content_unique_references;
       }

        /// <summary>
        /// Builds the page's /Annots array from the logical page's annotations and, when digital
        /// signing is enabled, the signature field. It returns without adding anything when neither
        /// is present. The array is numbered, pushed onto objs and referenced from this page.
        /// </summary>
        public void makePDFObjectsForAnnotations( RenderingContext rc, ExtendedList<object> objs )
        {
            LogicalPage page = rc.getLogicalPage();

            ExtendedMap<object, object> annots = page.getAnnotations();
            bool insertAnnotations = !ExtendedMap<object,object>.empty( annots );
            bool insertFields = page.isDigitalSignatureEnabled();
            if ( ( !insertFields ) && ( !insertAnnotations ) )
               return;

            PDFArrayExpandable anList = new PDFArrayExpandable();
            anList.setNumber( rc.getNext() );

            if ( insertAnnotations )
            {
                ExtendedList<Annotation> array = new ExtendedList<Annotation>();

                foreach ( KeyValuePair<object, object> kvp in annots )
                {
                    array.push_back( (Annotation) kvp.Value );
                }

                // Sorting gives the annotations a fixed order in /Annots instead of the map's
                // enumeration order.
                array.Sort( new AnnotationComparer() );


                foreach ( Annotation annot in array )
                {
                    // An annotation needs an object number before an indirect reference to it can
                    // be written, so unnumbered ones get one here.
                    annot.setNumberIfZero( rc );

                    Catalog cat = rc.getCatalog();
                    if ( cat != null )
                    {
                        // The catalog writes the annotation itself later; here the page only
                        // records a reference to it.
                        cat.addAnnotationForWritingAfterDeferredLines( annot );
                    }
                    anList.add( new primitives.IndirectReference( annot ) );
                }
            }

            if ( insertFields )
            {
                addFields( anList );
            }
            objs.push_back( new RenderedObject( rc, anList ) );
            addEntry( Names.ANNOTS, new primitives.IndirectReference( anList ) );
        }

   /// <summary>
   /// Links the document's signature field to this page: /P points back at the page, and the field
   /// is listed in /Annots by its existing object number.
   /// </summary>
   private void addFields(PDFArrayExpandable anList)
   {
      PDFSignatureField psf = _rc.getDigitalSignatureField();
      psf.addEntry( Names.P, new primitives.IndirectReference( this ) );
      anList.add( new primitives.NonZeroIndirectReference( psf.getNumber() ) );
   }

        /// <summary>
        /// Adds the PDF/X graphics state to a list of objects still to be written; it does nothing
        /// if either argument is null or no such state was created.
        /// </summary>
        public void addExtendedGraphicsStateToUnwritten( RenderingContext rc, ExtendedList<object> unwritten )
        {
            if ( rc == null || unwritten == null )
                return;

            if ( _extendedGraphicsState == null )
                return;

            unwritten.push_back( new RenderedObject( rc, _extendedGraphicsState ) );
        }

        /// <summary>
        /// Delegates to the collection, which writes the fonts it still holds as unwritten through
        /// the rendering context.
        /// </summary>
        public void writeUnwrittenFontsToObjectList( RenderingContext rc, UsedFontCollection _usedFonts )
        {
            _usedFonts.writeUnwrittenFontsToObjectList( rc );
        }

        public primitives.PrimitiveDictionary getXObjectDictionary()
        {
            return _xobject_dictionary;
        }

        /// <summary>
        /// Walks every collected item and registers what each image invocation needs in the page
        /// resources. A bitmap contributes its XObject, any extra mask XObjects or named graphics
        /// states, and its transparency group wrapper. A vector image contributes its XObject,
        /// nested image XObjects, patterns, shadings and its transparency wrapper. Invocations with
        /// no XObject are skipped.
        /// </summary>
        private void addImageReferencesToXObjectDictionary(RenderingContext rc, primitives.PrimitiveArrayExpandable procset)
        {
            // These flags make sure ImageC, ImageB and ImageI are each added to the procset at
            // most once per call; any single image adds all three.
            bool addedImageC = false;
            bool addedImageB = false;
            bool addedImageI = false;
            foreach ( KeyValuePair<int, ListOfWritables> kvp_writeables in _writeables_by_index )
            {
                ListOfWritables writeables = kvp_writeables.Value;

                for ( int i = 0; i < writeables.Count; i++)
                {
                    object o = writeables.getAt( i );

                    if ( o is BitmapInvocation )
                    {
                        BitmapInvocation fio = (BitmapInvocation) o;
                        BitmapImageXObject bi_xobject = (BitmapImageXObject) fio.getImageXObject();
                        if ( bi_xobject != null )
                        {
                            if ( !addedImageC )
                            {
                                addedImageC = true;
                                procset.add( Names.IMAGEC );
                            }
                            if ( !addedImageB )
                            {
                                addedImageB = true;
                                procset.add( Names.IMAGEB );
                            }
                            if ( !addedImageI )
                            {
                                addedImageI = true;
                                procset.add( Names.IMAGEI );
                            }

                            _xobject_dictionary.addEntry( bi_xobject.getName(), new primitives.IndirectReference( bi_xobject ) );

                            // Extra objects that come with a bitmap are sorted by type: bitmap
                            // XObjects go under /XObject, and named graphics states go under
                            // /ExtGState using their own names.
                            ExtendedList<object> object_collector = bi_xobject.getAdditionalObjects();
                            if ( !ExtendedList<object>.empty( object_collector ) )
                            {
                                foreach ( object candidate in object_collector )
                                {
                                    if ( candidate is BitmapImageXObject )
                                    {
                                        BitmapImageXObject bi_mask = (BitmapImageXObject) candidate;
                                        _xobject_dictionary.addEntry( bi_mask.getName(), new primitives.IndirectReference( bi_mask ) );
                                    }
                                    else if ( candidate is NamedExtendedGraphicsState )
                                    {
                                        NamedExtendedGraphicsState neg = (NamedExtendedGraphicsState)candidate;
                                        _gstateDictionary.addEntry(
                                           new primitives.Name( neg.getNamedPDFObjectName() ),
                                           new primitives.IndirectReference( neg ) );
                                    }
                                }
                            }


                            PDFTransparencyGroupXObject transp_xobject = fio.getTransparencyGroupWrapper();
                            // A bitmap without a transparency wrapper has nothing left to
                            // register, so the loop moves on to the next item.
                            if ( transp_xobject == null )
                                continue;

                            _xobject_dictionary.addEntry( transp_xobject.getName(), new primitives.IndirectReference( transp_xobject ) );
                        }
                    }
                    else if ( o is VectorImageInvocation )
                    {
                        VectorImageInvocation vii = (VectorImageInvocation) o;
                        XObject xo = vii.getImageXObject();
                        if ( xo != null )
                        {
                            if ( !addedImageC )
                            {
                                addedImageC = true;
                                procset.add( Names.IMAGEC );
                            }
                            if ( !addedImageB )
                            {
                                addedImageB = true;
                                procset.add( Names.IMAGEB );
                            }
                            if ( !addedImageI )
                            {
                                addedImageI = true;
                                procset.add( Names.IMAGEI );
                            }

                            _xobject_dictionary.addEntry( xo.getName(), new primitives.IndirectReference( xo ) );

                            // Nested images that a vector image contains are drawn through it, so
                            // their XObjects must also be listed in the page's /XObject resources.
                            VectorImage vi = (VectorImage) vii.getLogicalImage();
                            if ( vi != null )
                            {
                                ExtendedList<object> nested_images = vi.getNestedImages();
                                if ( !ExtendedList<object>.empty( nested_images ) )
                                {
                                    foreach ( LogicalImage li in nested_images )
                                    {
                                        XObject nested_xobject = li.getXObject();
                                        if ( nested_xobject != null )
                                        {
                                           _xobject_dictionary.addEntry( nested_xobject.getName(), new primitives.IndirectReference( nested_xobject ) );
                                        }
                                    }
                                }
                            }

                            ExtendedList<object> as_a_pattern = xo.getPatternPDFObjects();
                            if ( as_a_pattern != null && as_a_pattern.size() > 0 )
                            {
                                foreach ( PatternDictionary pd in as_a_pattern )
                                {
                                    // Patterns and shadings get an object number only if they have
                                    // none yet, so an object shared by several images keeps a
                                    // single number.
                                    if ( pd.getNumber() == 0 )
                                    {
                                        pd.setNumberIfZero( rc );
                                    }
                                    _patternResources.addEntry( pd.getName(), new primitives.IndirectReference( pd ) );
                                }
                            }

                            ExtendedList<object> as_a_shading = xo.getShadingPDFObjects();

                            if ( as_a_shading != null && as_a_shading.size() > 0 )
                            {
                                foreach ( ShadingDictionary pd in as_a_shading )
                                {
                                    if ( pd.getNumber() == 0 )
                                    {
                                        pd.setNumberIfZero( rc );
                                    }
                                    _shadingDictionary.addEntry( pd.getName(), new primitives.IndirectReference( pd ) );
                                }
                            }

                            PDFTransparencyGroupXObject transp_xobject = vii.getTransparencyGroupWrapper();
                            if ( transp_xobject != null )
                            {
                                _xobject_dictionary.addEntry( transp_xobject.getName(), new primitives.IndirectReference( transp_xobject ) );
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Writes every z-index list, one after another, into the stream's content. While it runs,
        /// the rendering context's output is redirected to the stream; popStream at the end
        /// restores it. Consecutive text runs are buffered and flushed as batched text objects
        /// whenever a non-text item is met or a list ends. A deferred object is additionally
        /// wrapped in a graphics-state push and pop, and its first colour is forced out.
        /// </summary>
        public void writePageContentOntoStream( RenderingContext rcContainer, PDFDictionaryWithStream stream, primitives.ProcSet procset, eDocumentColorSpace colorSpace, bool writing_a_deferred_object )
        {
            RenderingContext rc = rcContainer.pushStream( stream.getContent() );

            TextState pageTextState = TextStateFactory.make( colorSpace );

            if ( writing_a_deferred_object )
            {
                pageTextState.forceWritingOfFirstColor();
                pageTextState.pushGraphicsState( rc );
            }

            ExtendedList<object> texts = new ExtendedList<object>();
            Catalog cat = rc.getCatalog();

            foreach ( KeyValuePair<int, ListOfWritables> kvp in _writeables_by_index )
            {
                ListOfWritables lowt = kvp.Value;

                if ( !ExtendedList<object>.empty( lowt ) )
                {
                    foreach ( object o in lowt )
                    {
                        // Runs are held back so that neighbouring runs can share one text object.
                        // Any other item first flushes the pending runs and closes an open text
                        // object, because non-text operators are written outside it.
                        if ( o is Run )
                        {
                            texts.push_back( o );
                        }
                        else
                        {
                            if ( texts.size() > 0 )
                            {
                                flushPendingText( rc, pageTextState, texts );
                            }
                            pageTextState.endTextIfRequired( rc );

                            // An item may implement both interfaces; each matching one is invoked,
                            // the page-state version first.
                            if ( o is IWriteable_NeedsPageState )
                            {
                                ( (IWriteable_NeedsPageState) o ).writeAsPDF( rc, pageTextState );
                            }
                            if ( o is IWriteableAsPDF )
                            {
                                ( (IWriteableAsPDF) o ).writeAsPDF( rc );
                            }
                        }
                    }
                }
                // Pending runs are flushed and the text object is closed at the end of each list,
                // so no text state carries over from one z-index list to the next.
                if ( texts.size() > 0 )
                {
                    flushPendingText( rc, pageTextState, texts );
                }
                pageTextState.endTextIfRequired( rc );
            }
            if ( writing_a_deferred_object )
            {
                pageTextState.popGraphicsState( rc );
            }
            rcContainer.popStream();
        }

       /// <summary>
       /// A flag is true only when the page property's string value is exactly "true"; any other
       /// value, including a null string, gives false.
       /// </summary>
       private bool pdfxOverprintStroking(RenderingContext rc)
       {
          LogicalPage page = rc.getLogicalPage();
          string enumeration = page.get( PDFX_OVERPRINT_STROKING ).getString( page );
          return ( "true".Equals( enumeration ) );
       }
       private bool pdfxOverprintNonStroking(RenderingContext rc)
       {
          LogicalPage page = rc.getLogicalPage();
          string enumeration = page.get( PDFX_OVERPRINT_NON_STROKING ).getString( page );
          return ( "true".Equals( enumeration ) );
       }

        /// <summary>
        /// Writes one group of runs that share font, size and baseline as a single text object.
        /// First every run's underline and strike-through is drawn, since those are path operations
        /// and go outside the text object. Then the graphics state is saved, the origin moves to
        /// the first run's start, and the text object begins. Colour and font are set once, from
        /// the first run. Finally the colour, shim font, text object and graphics state are
        /// unwound.
        /// </summary>
        private void flushPendingList( RenderingContext rc, TextState page_text_state, ExtendedList<object> texts, int start_of_pending_list, int pending_list_size )
        {
            Run first_of_pending_list = null;
            for ( int i = start_of_pending_list; i < start_of_pending_list + pending_list_size; i++ )
            {
                Run text = (Run) texts[ i ];
                if ( first_of_pending_list == null )
                    first_of_pending_list = text;
                text.writeUnderlinesAndStrikeThrough( rc, page_text_state );
            }

            Run previous_text = null;
            bool shim_font_placed = false;
            bool any_color_changed = false;

            page_text_state.pushGraphicsState( rc );

            if ( first_of_pending_list != null )
            {
                Transform t = first_of_pending_list.getTransformToStartOfRun();
                page_text_state.translate( rc, t );
            }

            page_text_state.beginTextIfRequired( rc );

            for ( int i = start_of_pending_list; i < start_of_pending_list + pending_list_size; i++ )
            {
                bool first_of_list = ( i == start_of_pending_list );
                bool last_of_list = ( i == start_of_pending_list + pending_list_size - 1 );

                Run text = (Run) texts[ i ];

                // Only the first run establishes colour and font; the others rely on sharing them,
                // which flushPendingText's grouping ensures.
                if ( first_of_list )
                {
                    any_color_changed = text.establishColor( rc, page_text_state );
                    shim_font_placed = text.establishFont( rc, page_text_state );
                }

                bool first_word_after_draw = false;
                // previous_text points to the last run that actually drew, so each run can place
                // itself relative to that one.
                bool logged_draw = text.writeAsPDF( rc, page_text_state, first_of_list, last_of_list, previous_text, first_word_after_draw );

                string content_ref = text.getUid();
                // A run with a real uid, meaning one that is not empty and not "#id", becomes a
                // named destination. Its start offset is scaled by 0.001; for example, dx 72000
                // becomes 72.
                if ( !StringHelper.empty( content_ref ) && !"#id".Equals( content_ref ) )
                {
                    Catalog cat = rc.getCatalog();
                    float dx = 0;
                    float dy = 0;

                    Transform t = text.getTransformToStartOfRun();
                    if ( t != null )
                    {
                        dx = t.dx * 0.001f;
                        dy = t.dy * 0.001f;
                    }
                    cat.addNamedDestination( content_ref, this, dx, dy, text.getSourceWasRoot() );
                }

                if ( logged_draw )
                {
                    previous_text = text;
                }
            }
            // If the group changed the fill colour or placed a shim font, the colour is reset to
            // black before the shim font is popped.
            if ( any_color_changed || shim_font_placed )
            {
                page_text_state.setNonStrokingColor( rc, Run.BLACK );
            }
            if ( shim_font_placed )
            {
                page_text_state.popShimFont( rc );
            }
            page_text_state.endTextIfRequired( rc );
            page_text_state.popGraphicsState( rc );
        }

        /// <summary>
        /// Sorts the pending runs, then splits them into groups. A run joins the current group
        /// while it matches the group's first run in font, font size and y position, and has zero
        /// rotation. For example, sorted runs A, B, C, D, where B matches A but C does not, while D
        /// matches C, are flushed as [A,B] and then [C,D]. The list is cleared at the end so the
        /// caller can reuse it.
        /// </summary>
        private void flushPendingText( RenderingContext rc, TextState pageTextState,
                                                    ExtendedList<object> texts )
        {
            texts.Sort( new TextSequenceComparer() );
            int start_of_pending_list = 0;
            int pending_list_size = 0;
            Run first_of_pending_list = null;
            int count = 0;
            foreach ( Run text in texts )
            {
                if ( pending_list_size == 0 )
                {
                    first_of_pending_list = text;
                    start_of_pending_list = count;
                    pending_list_size = 1;
                }
                else
                {
                    // The comparison is always against the first run of the group, not the
                    // previous run.
                    if ( first_of_pending_list.getHasSameFontandFontSizeandYAndHasZeroRotation( text ) )
                    {
                        pending_list_size++;
                    }
                    else
                    {
                        flushPendingList( rc, pageTextState, texts, start_of_pending_list, pending_list_size );
                        first_of_pending_list = text;
                        start_of_pending_list = count;
                        pending_list_size = 1;
                    }
                }
                count++;
            }
            if ( pending_list_size > 0 )
            {
                /* one left to place. Done at end.*/
                flushPendingList( rc, pageTextState, texts, start_of_pending_list, pending_list_size );
            }
            texts.clear();
        }

        /// <summary>
        /// Returns the list for a z-index, creating it on first use. A new list is seeded with the
        /// currently open clipping pushes, so its items are clipped like those in older lists. A
        /// System.Collections.Stack enumerates from the most recent push to the oldest, so that is
        /// the order in which they are copied.
        /// </summary>
        private ListOfWritables getWriteablesForZIndex( int zindex )
        {
            ListOfWritables writables;
            if ( _writeables_by_index.ContainsKey( zindex ) )
            {
                writables = _writeables_by_index[ zindex ];
            }
            else
            {
                writables = new ListOfWritables();
                _writeables_by_index[ zindex ] = writables;
                if ( _clipping_region_stack.Count > 0 )
                {
                    foreach ( object o in _clipping_region_stack )
                    {
                        writables.push_back( o );
                    }
                }
            }

            return writables;
        }

        /// <summary>
        /// Each item overload stores the transform on the item even when add_objects is false; the
        /// item is filed into its z-index list only when add_objects is true.
        /// </summary>
        public void addObject( Transform transform, ForwardReferenceObject forward_reference, int zindex, bool add_objects )
        {
            forward_reference.setTransform( transform );
            if ( add_objects )
            {
                ListOfWritables writables = getWriteablesForZIndex( zindex );
                writables.push_back( forward_reference );
            }
        }

        public void addObject( Transform transform, AbstractImageInvocation invocation, int zindex, bool add_objects )
        {
            invocation.setTransform( transform );
            if ( add_objects )
            {
                ListOfWritables writables = getWriteablesForZIndex( zindex );
                writables.push_back( invocation );
            }
        }

        public void addObject( Transform transform, PDFRect rect, int zindex, bool add_objects )
        {
            rect.setTransform( transform );
            if ( add_objects )
            {
                ListOfWritables writables = getWriteablesForZIndex( zindex );
                writables.push_back( rect );
            }
        }

        /// <summary>
        /// A clipping push goes into every existing list, not just the one for zindex; the list for
        /// zindex is created first so it is included. The push is also remembered on the stack for
        /// lists created later.
        /// </summary>
        public void addObject( Transform transform, PDFClippingRectPush clipping_element, int zindex, bool add_objects )
        {
            clipping_element.setTransform( transform );

            if ( add_objects )
            {
                ListOfWritables writables = getWriteablesForZIndex( zindex ); // to make sure that writables exists.
                foreach ( KeyValuePair<int, ListOfWritables> kvp in _writeables_by_index )
                {
                    ListOfWritables w = kvp.Value;
                    w.push_back( clipping_element );
                }

                _clipping_region_stack.Push( clipping_element );
            }

        }

        public void addObject( Transform transform, PDFBlockContainerClippingRectPush clipping_element, int zindex, bool add_objects )
        {
            clipping_element.setTransform( transform );

            if ( add_objects )
            {
                ListOfWritables writables = getWriteablesForZIndex( zindex ); // to make sure that writables exists.
                foreach ( KeyValuePair<int, ListOfWritables> kvp in _writeables_by_index )
                {
                    ListOfWritables w = kvp.Value;
                    w.push_back( clipping_element );
                }

                _clipping_region_stack.Push( clipping_element );
            }

        }

        /// <summary>
        /// A clipping pop is appended to every list. The stack is popped only if it holds an entry,
        /// so an unmatched pop does not throw here.
        /// </summary>
        public void addObject( PDFClippingRectPop pop, int zindex, bool add_objects )
        {
            if ( add_objects )
            {
                foreach ( KeyValuePair<int, ListOfWritables> kvp in _writeables_by_index )
                {
                    ListOfWritables w = kvp.Value;
                    w.push_back( pop );
                }

                if ( _clipping_region_stack.Count > 0 )
                {
                    _clipping_region_stack.Pop();
                }
            }

        }

        public void addObject( Transform transform, PDFPath path, int zindex, bool add_objects )
        {
            path.setTransform( transform );
            if ( add_objects )
            {
                ListOfWritables writables = getWriteablesForZIndex( zindex );
                writables.push_back( path );
            }
        }

        public void addObject( Transform transform, StraightLine line, int zindex, bool add_objects )
        {
            line.setTransform( transform );
            if ( add_objects )
            {
                ListOfWritables writables = getWriteablesForZIndex( zindex );
                writables.push_back( line );
            }
        }

        public void addObject( Transform transform, Run run, int zindex, bool add_objects )
        {
            run.setTransformToStartOfRun( transform );
            if ( add_objects )
            {
                ListOfWritables writables = getWriteablesForZIndex( zindex );
                writables.push_back( run );
            }
        }

        /// <summary>
        /// Reports whether an id was registered through addEmptyTextObject.
        /// </summary>
        public bool emptyTextObjectExistsForId( string id )
        {
            if ( _emptyTextObjectsById == null )
                return false;

            return _emptyTextObjectsById.ContainsKey( id );
        }

        /// <summary>
        /// Records the id in the lazily created map, then files the run like any other run. The id
        /// is added with Add, so callers can check emptyTextObjectExistsForId first.
        /// </summary>
        public void addEmptyTextObject( Transform transform, string id, Run textObject, int zindex,
                                                         bool add_objects )
        {
            if ( _emptyTextObjectsById == null )
            {
                _emptyTextObjectsById = new ExtendedMap<object, object>();
            }
            _emptyTextObjectsById.Add( id, id );
            addObject( transform, textObject, zindex, add_objects );
        }

        /// <summary>
        /// For every annotation on the page, converts its placement records from their transforms
        /// into corner positions, then clears the records. It does nothing when there is no page or
        /// no annotation.
        /// </summary>
        private void releaseWordsHeldByTextObjectPlacementRecords( RenderingContext rc )
        {
            LogicalPage page = rc.getLogicalPage();

            if ( page == null )
                return;

            ExtendedMap<object, object> annots = page.getAnnotations();
            if ( ExtendedMap<object,object>.empty( annots ) )
            {
                return;
            }

            foreach ( KeyValuePair<object, object> e in annots )
            {
                Annotation ano = (Annotation) e.Value;

                if ( ano != null )
                {
                    ano.updatePlacementRecordsFromTransforms()
                        .updateCornersFromPlacementRecords()
                        .clearPlacementRecords();
                }
            }
        }

        /// <summary>
        /// A transform push goes only into the list for zindex and is filed without an add_objects
        /// check.
        /// </summary>
        public void addObject(Transform push, int zindex )
        {
            ListOfWritables writables = getWriteablesForZIndex( zindex );
            writables.push_back( push );
        }

        /// <summary>
        /// A transform pop is appended to every existing list, like a clipping pop, but it creates
        /// no list and keeps no stack.
        /// </summary>
        public void addObject(TransformPop pop, int zindex)
        {
            foreach ( KeyValuePair<int, ListOfWritables> kvp in _writeables_by_index )
            {
                ListOfWritables w = kvp.Value;
                w.push_back( pop );
            }
        }
    }
}
