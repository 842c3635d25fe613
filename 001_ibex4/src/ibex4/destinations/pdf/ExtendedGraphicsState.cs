/*
 * Adds the Names.TYPE entry set to Names.EXTGSTATE, then pushes itself onto the output list as a
 * rendered object.
 */
using ibex4.logging;
using ibex4.logical;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.constants;
using ibex4.destinations.pdf;

namespace ibex4.destinations.pdf
{
    internal class ExtendedGraphicsState : PDFDictionary 
    {
	public virtual void makePDFObjects(RenderingContext rc,
		ExtendedList<object> objs)
	{
	    addEntry(Names.TYPE,Names.EXTGSTATE);
	    objs.push_back(new RenderedObject(rc,this));
	}
    }
}
