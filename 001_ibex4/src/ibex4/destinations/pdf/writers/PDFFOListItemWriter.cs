/*
 * Writes a list item to PDF. After collecting ids and index keys it draws the background under the
 * allocation transform. It then writes the label and the body under the content transform, and
 * finally draws the borders. The two transform pushes are balanced by two pops.
 */
namespace ibex4.destinations.pdf.writers{
	using ibex4.properties;
	using ibex4.utils;
	using ibex4.collections;
	using ibex4.logical;
	using ibex4.fonts;
	using ibex4.constants;
	using ibex4.logging;
	using ibex4.regions;
	using ibex4.interfaces;


	class PDFFOListItemWriter : IDCollector, IPDFWriter{
		public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type){
			ibex4.formattingobjects.FOListItem listitem = (ibex4.formattingobjects.FOListItem)obj;
		
			if(listitem == null){
				return;
			}
		
			collectIdsAndIndexKeys(adapter, stack, tstack, listitem, add_objects);
		
			tstack.push( TransformationHelper.makeAllocationTransform(tstack, listitem ));
		
			adapter.writeBackground(stack, tstack, listitem, true, add_objects);
		
			tstack.push( TransformationHelper.makeContentTransform(tstack, listitem ));

			ObjectWithAttributes  label = listitem.getLabel();
			if(label != null){
				WriterFactory.write(adapter, stack, tstack, label, add_objects, pass_type);
			}
			
			ObjectWithAttributes  body = listitem.getBody();
			if(body != null){
				WriterFactory.write(adapter, stack, tstack, body, add_objects, pass_type);
			}
			
			// Popped before the borders so that they are placed relative to the allocation area,
			// like the background, and not the content area.
			tstack.pop();
				
			adapter.writeBorders(stack, tstack, listitem, add_objects);
		
			tstack.pop();
		}
	}
}
