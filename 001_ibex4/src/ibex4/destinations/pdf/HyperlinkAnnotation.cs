/*
 * Builds a PDF Link annotation for an external hyperlink. cachePropertiesOfSourceObject dispatches
 * on the source type. Text (PCDATA) and external graphics inside a basic link record the
 * external-destination, or the internal-destination when the external one is null. The value is
 * trimmed and unwrapped from its url(...) form by getUrl. makePDFObjects then writes the Rect.
 * When a URL string is present, it also creates a URI action dictionary, numbered with
 * rc.getNext(), and links it through the A entry. The action is pushed to the output list before
 * the annotation itself, which is pushed in every case.
 */
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.regularex;
using ibex4.renderer;
using System;

using ibex4.destinations.pdf.primitives;
using ibex4.constants;

namespace ibex4.destinations.pdf
{
    class HyperlinkAnnotation : Annotation, IWriteableAsPDF
    {
        public HyperlinkAnnotation(int _number) : base(_number)
        {
        }

        public override void cachePropertiesOfSourceObject(RenderingContext rc, ObjectWithAttributes source)
        {
            // For any other source type, _source_is_pcdata_or_image stays false, so makePDFObjects
            // writes an annotation with an empty URL and no action.
            if (source is PCDATA)
            {
                cachePropertiesOfSourceObject_PCDATA(rc, (PCDATA)source);
            }
            else if (source is FOExternalGraphic)
            {
                cachePropertiesOfSourceObject_Image(rc, (FOExternalGraphic)source);
            }
        }

        private void cachePropertiesOfSourceObject_Image(RenderingContext rc, FOExternalGraphic source)
        {
            _source_is_pcdata_or_image = true;
            if (source.getInsideABasicLink())
            {
                _inside_basic_link = true;
                var linkable = source;
                // external-destination takes precedence; internal-destination is read only when
                // the external value is null.
                string destination_text = linkable.@get(Ids.EXTERNAL_DESTINATION).getString((ibex4.logical.ObjectWithAttributes)linkable);
                if (destination_text == null)
                {
                    var linkable2 = source;
                    destination_text = linkable2.@get(Ids.INTERNAL_DESTINATION).getString(linkable2);
                }
                if (destination_text != null)
                {
                    destination_text = destination_text.Trim();
                }
                // The cached URL is computed here, at caching time, so makePDFObjects needs no
                // access to the source element.
                _url = getUrl(rc, destination_text);
            }
        }

        private void cachePropertiesOfSourceObject_PCDATA(RenderingContext rc, PCDATA source)
        {
            _source_is_pcdata_or_image = true;
            if (source.getInsideABasicLink())
            {
                _inside_basic_link = true;
                string destination_text = source.@get(Ids.EXTERNAL_DESTINATION).getString((ibex4.logical.ObjectWithAttributes)source);
                if (destination_text == null)
                {
                    var linkable2 = source;
                    destination_text = linkable2.@get(Ids.INTERNAL_DESTINATION).getString(source);
                }
                if (destination_text != null)
                {
                    destination_text = destination_text.Trim();
                }
                _url = getUrl(rc, destination_text);
            }
        }

        private string getUrl(RenderingContext rc, string destination)
        {
            if (destination == null)
            {
                // A null destination still yields a non-empty string, so makePDFObjects writes an
                // action for it.
                return "x";
            }

            var r1 = rc.getRegexWrapperFactory().make("(url\\(\\\"(.+)\\\"\\))");
            if (r1.getIsMatch(destination))
            {
                var r = r1.execute(destination);
                // Fewer than three groups in the first match means the inner capture is missing;
                // the warning is logged and a single space is returned in place of a URL.
                if (r.nomatch() || r.groupCount(0) < 3)
                {
                    Logger.getLogger().warning("external-destination has value '" + destination + "' which is not in the required format url()");
                    return " ";
                }
                return r.value(0, 2);
            }
            var r2 = rc.getRegexWrapperFactory().make("(url\\(\\'(.+)\\'\\))");
            if (r2.getIsMatch(destination))
            {
                var r = r2.execute(destination);
                if (r.nomatch() || r.groupCount(0) < 3)
                {
                    Logger.getLogger().warning("external-destination has value '" + destination + "' which is not in the required format url()");
                    return " ";
                }
                return r.value(0, 2);
            }
            var r3 = rc.getRegexWrapperFactory().make("(url\\((.+)\\))");
            if (r3.getIsMatch(destination))
            {
                var r = r3.execute(destination);
                if (r.nomatch() || r.groupCount(0) < 3)
                {
                    Logger.getLogger().warning("external-destination has value '" + destination + "' which is not in the required format url()");
                    return " ";
                }
                return r.value(0, 2);
            }
            // A value with no url() wrapper is logged but returned unchanged, so a bare address
            // still becomes the link target.
            Logger.getLogger().warning("external-destination has value '" + destination + "' which is not in the required format url()");
            return destination;
        }

        public override void makePDFObjects(RenderingContext rc, ExtendedList<object> return_these_objects)
        {
            setFieldsInBaseClass(rc);
            addEntry(Names.SUBTYPE, Names.LINK);
            int[] intarray_border = new int[3];

            var rect = new PrimitiveArrayOfFloats(_corners);
            addEntry(Names.RECT, rect);
            // url stays empty unless the cached source was text or an image inside a basic link;
            // an empty url gives an annotation with no Border or A entry.
            string url = "";
            bool interpretAsAUrl = true;
            if (_source_is_pcdata_or_image)
            {
                if (_inside_basic_link)
                {
                    url = _url;
                }
            }
            string file = url;
            // With renderBorders false, the border array stays 0,0,0, and the link is drawn
            // without a border.
            bool renderBorders = false;
            if (renderBorders)
            {
                intarray_border[0] = intarray_border[1] = intarray_border[2] = 1;
            }
            if (url != null && url.Length > 0)
            {
                PrimitiveArrayOfInts prim_border = new PrimitiveArrayOfInts(intarray_border);
                addEntry(Names.BORDER, prim_border);
                // The action is a separate numbered object, so the annotation refers to it by
                // indirect reference rather than embedding it.
                var action = new PDFDictionary(rc.getNext());
                if (interpretAsAUrl)
                {
                    action.addEntry(Names.S, Names.URI);
                    action.addEntry(Names.URI, PrimitiveFactory.makeString(url, rc.getDocument(), action));
                    // The action is pushed before the annotation, so it comes first in the
                    // returned list.
                    return_these_objects.push_back(new RenderedObject(rc, action));
                }
                else
                {
                    // Launch form: a FileSpec dictionary whose F holds the file string; the
                    // action's F refers to it, and both objects are pushed before the annotation.
                    var fileSpec = new PDFDictionary(rc.getNext());
                    fileSpec.addEntry(Names.TYPE, Names.FILESPEC);
                    fileSpec.addEntry(Names.F, new PrimitiveString(fileSpec, file));
                    return_these_objects.push_back(new RenderedObject(rc, fileSpec));
                    action.addEntry(Names.F, new IndirectReference(fileSpec));
                    action.addEntry(Names.S, Names.LAUNCH);
                    return_these_objects.push_back(new RenderedObject(rc, action));
                }
                addEntry(Names.A, new IndirectReference(action));
            }
            // The annotation is always returned, even when no action was attached.
            return_these_objects.push_back(new RenderedObject(rc, this));
        }

        bool _source_is_pcdata_or_image;
        string _url;
        bool _inside_basic_link;
    }
}
