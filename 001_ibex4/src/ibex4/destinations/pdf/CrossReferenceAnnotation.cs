/*
 * Builds the PDF annotation for an internal cross-reference. cachePropertiesOfSourceObject must
 * run first, because it records whether the source element has an internal-destination property
 * and what its string value is. makePDFObjects then reads those two fields and asks the rendering
 * context whether the destination id names an embedded file. It writes either a file-attachment
 * annotation that refers to that file, or a Link annotation with a Dest entry. The annotation is
 * added to the output list only when the destination string is non-empty.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf
{
    //  manage the pdf objects representing the internal hyperlink goto
    class CrossReferenceAnnotation : Annotation, IWriteableAsPDF
    {
        public CrossReferenceAnnotation(int number) : base(number)
        {
        }

        public override void cachePropertiesOfSourceObject(RenderingContext rc, ObjectWithAttributes source)
        {
            // With a null source, both fields keep their defaults (false and null), so
            // makePDFObjects later warns that the attribute is missing.
            if (source != null)
            {
                if (source.GetHasProperty(Ids.INTERNAL_DESTINATION))
                {
                    // The presence flag is kept apart from the value so that a property whose
                    // string is null can be told apart from an absent property in the warnings
                    // below.
                    _internal_destination_property_exists = true;
                    _internal_destination = source.@get(Ids.INTERNAL_DESTINATION).getString(source);
                }
            }
        }

        public override void makePDFObjects(RenderingContext rc, ExtendedList<object> objs)
        {
            setFieldsInBaseClass(rc);
            bool internalDestinationIsAnEmbeddedFile = false;
            if (_internal_destination_property_exists)
            {
                if (_internal_destination != null)
                {
                    // Only a non-null id is looked up, so a missing or null destination always
                    // takes the Link branch.
                    if (rc.getIdIsEmbeddedFile(_internal_destination))
                    {
                        internalDestinationIsAnEmbeddedFile = true;
                    }
                }
            }
            if (internalDestinationIsAnEmbeddedFile)
            {
                addEntry(Names.SUBTYPE, Names.FILEATTACHMENT);
                addEntry(Names.NAME, Names.GRAPH);
                // The FS entry points to the embedded file's object by indirect reference built
                // from the number the context returns for this id.
                var fileSpec = rc.getEmbeddedFileNumber(_internal_destination);
                addEntry(Names.FS, new IndirectReference(fileSpec));
            }
            else
            {
                addEntry(Names.SUBTYPE, (Primitive)Names.LINK);
            }

            // The border array starts as 0,0,0, which gives no visible border unless
            // LinkShowBorders changes it below.
            int[] intarray_border = new int[3];
            var rect = new PrimitiveArrayOfFloats(_corners);
            addEntry(Names.RECT, rect);

            var destination = _internal_destination;
            if (destination == null)
            {
                if (_internal_destination_property_exists)
                {
                    Logger.getLogger().warning("element has empty internal-destination attribute");
                }
                else
                {
                    Logger.getLogger().warning("element has no internal-destination attribute");
                }
                // Falls back to a fixed name after the warning, so an element without a usable
                // destination still produces a link annotation.
                destination = "X";
            }

            if (rc.Settings.LinkShowBorders) // make the borders visible
            {
                intarray_border[0] = 255;
                intarray_border[1] = 1;
                intarray_border[2] = 1;
            }
            // A null destination was replaced above, so this test only filters out an empty
            // string; an empty internal-destination adds nothing to objs.
            if (destination != null && destination.Length > 0)
            {
                PrimitiveArrayOfInts prim_border = new PrimitiveArrayOfInts(intarray_border);
                addEntry(Names.BORDER, prim_border);
                addEntry(Names.DEST, PrimitiveFactory.makeString(destination, rc.getDocument(), this));
                objs.push_back(new RenderedObject(rc, this));
            }
        }

        private string _internal_destination;
        private bool _internal_destination_property_exists;
    }
}
