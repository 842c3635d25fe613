/*
 * Writes a deferred line as a forward-reference object at the origin of the current transform,
 * registers its name in the adapter's XObject dictionary against the line's object number, and
 * queues the line on the adapter.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
namespace ibex4.destinations.pdf.writers
{
    class PDFDeferredLineWriter
    {
        public void write(WriterAdapter adapter, TransformationStack tstack, PDFDeferredLine obj, bool add_objects)
        {
            ibex4.formattingobjects.FOLine line = obj.getLine();
            ForwardReferenceObject fwo = new ForwardReferenceObject(obj.getName());

            fwo.setAttributeSource(line);
            fwo.setX(0);
            fwo.setY(0);
            adapter.addObject(tstack.peek(), fwo, line.z_index, add_objects);

            PrimitiveDictionary xobjects = adapter.getXObjectDictionary();
            // Without an XObject dictionary the name is not registered, but the line is still
            // queued.
            if (xobjects != null)
            {
                xobjects.addEntry(new Name(obj.getName()),
                     new IndirectReferenceStub(obj.getObjectNumber()));
            }
            adapter.addDeferredLine(obj);

        }
    }
}
