/*
 * Writer for the document root. Given a FODocument_Implementation, it collects ids and index keys
 * through the inherited IDCollector, passing along both stacks and the add flag. Any other object
 * is ignored.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers {
	internal class PDFRootWriter : IDCollector, IPDFWriter {


		public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type) {

			if ( ! (obj is FODocument_Implementation))    {    return;    }
   
			FODocument_Implementation fod = (FODocument_Implementation)obj;
			if (fod == null)    {    return;    }
       


        // collect ids and place in lists
			collectIdsAndIndexKeys(adapter, stack, tstack, fod, add_objects);


		}


	}

}
