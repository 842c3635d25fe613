/*
 * Dispatches area-tree objects to their writers. The list, enumerable and enumerator helpers walk
 * a collection and pass each item to write. Each ObjectWithAttributes is pushed onto the AreaStack
 * around its write, so nested writers see it as the current area. write asks an IPDFWritable for
 * its writer. Objects whose writer is NoWriter and that have an id get their id collected. Objects
 * with visibility "hidden" are then skipped. Everything else goes to the writer. Anything with no
 * writer only produces a warning.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// WriterFactory
	/// </summary>
	class WriterFactory
	{
		private WriterFactory(){}

		/// <summary>
		/// Shared instances returned by getWriter implementations, such as
		/// InlineContinuationMarker's, instead of creating a writer per object.
		/// </summary>
		public static readonly IPDFWriter wordWriter = new PDFFOWordWriter();
		public static readonly IPDFWriter wordBreakWriter = new PDFFOWordBreakWriter();
		public static readonly IPDFWriter inlineStartMarkerWriter = new PDFInlineStartMarkerWriter();
		public static readonly IPDFWriter continuationStartMarkerWriter = new PDFInlineContinuationMarkerWriter();

		public static void writeGenericList(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, ExtendedList<object> collection, bool add_objects, epass_type pass_type)
		{
			// A null or empty list returns without touching either stack.
			if (ExtendedList<object>.empty(collection))
				return;
            foreach (Object c in collection)
            {
                // Push and pop are paired per item. Items that are not ObjectWithAttributes are
                // written without changing the area stack.
                if (c is ObjectWithAttributes oba)
                    stack.push(oba);
                write(adapter, stack, tstack, c, add_objects, pass_type);
                if (c is ObjectWithAttributes)
                    stack.pop();
            }
        }

        public static void writeEnumerable(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, IEnumerable collection, bool add_objects, epass_type pass_type)
        {
            if (collection == null)
                return;
            foreach (Object c in collection)
            {
                if (c is ObjectWithAttributes oba)
                    stack.push(oba);
                write(adapter, stack, tstack, c, add_objects, pass_type);
                if (c is ObjectWithAttributes)
                    stack.pop();
            }
        }

        /// <summary>
        /// Advances the enumerator to its end, so it cannot be written twice without being reset or
        /// recreated.
        /// </summary>
        public static void writeEnumerator(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, IEnumerator enumerator, bool add_objects, epass_type pass_type)
		{
			if (enumerator == null)
				return;
			while (enumerator.MoveNext())
			{
				Object item = enumerator.Current;
				if (item is ObjectWithAttributes oba)
					stack.push(oba);
				write(adapter, stack, tstack, item, add_objects, pass_type);
				if (item is ObjectWithAttributes)
					stack.pop();
			}
		}

		public static void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object object_to_write, bool add_objects, epass_type pass_type)
		{
            if (object_to_write == null)
            {
                return;
            }
            if (object_to_write is IPDFWritable writable)
            {
                IPDFWriter writer = writable.getWriter();
                if (writer != null)
                {
                    if (object_to_write is ObjectWithAttributes oba)
                    {
                        // Id collection runs before the visibility check. A hidden area whose
                        // writer is NoWriter still has its id and index key recorded.
                        if (writer is NoWriter noWriter)
                        {
                            if (oba.GetHasProperty(Ids.ID))
                            {
                                IDCollector idcoll = noWriter;
                                idcoll.collectIdsAndIndexKeys(adapter, stack, tstack, oba, add_objects);
                            }
                        }
                        // hidden objects are not written
                        if (oba.GetHasProperty(Ids.VISIBILITY) && oba.get(Ids.VISIBILITY).getString(oba) == "hidden")
                        {
                            // Hidden objects stop here, so neither their writer nor their
                            // children's writers run.
                            return;
                        }
                    }
                    writer.write(adapter, stack, tstack, object_to_write, add_objects, pass_type);
                    return;
                }
            }

            
            // Reached when the object is not IPDFWritable or its getWriter returned null.
            Logger.getLogger().warning("no writer found for object of class " + object_to_write.GetType().Name);
		}

	}
}
