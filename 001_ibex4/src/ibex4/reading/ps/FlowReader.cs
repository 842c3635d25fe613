/*
 * Turns the intermediate-format event stream of a flow back into a tree of formatting objects. An
 * IFIterator obtained for a page sequence header yields start, text and end events. Start and end
 * events go to an ElementHandler and text goes to CharacterProcessor, all acting on the shared
 * XMLContext whose stacks hold the open objects. initialise consumes the opening flow element;
 * advance is then called repeatedly for batches of a requested size. updateStackForNewPage
 * rebuilds the stacks when layout moves to a new page, and the secondary-iterator methods replay
 * another stream into the same or a fresh context.
 */
using System;

using ibex4.constants;
using ibex4.creation;
using ibex4.utils.helpers;
using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.regions;
using ibex4.layout;
using ibex4.reading.ps;
using ibex4.xml;
using ibex4.exceptions;
using ibex4.interfaces;

namespace ibex4.reading.ps
{
    /**
     * Reads xml:fo formatting objects from an xml:fo document 
     * and makes tree of FO's
     */
    internal class FlowReader
    {
        /// <summary>
        /// A static counter shared by all instances; each new reader takes the current value and
        /// increments it, giving ids 1, 2, 3 in creation order.
        /// </summary>
        private static int __id = 1;

        private int id = __id++;

        private const int MIN_ROWS_TO_FORMAT = 20;

        protected ibex4.xml.XMLContext _context = new ibex4.xml.XMLContext();
        protected RenderingContext _rc;
        protected IFIterator _itr;
        /// <summary>
        /// Counts start elements since the last reset, summed across advance calls; unlike
        /// advance's return value, it never counts text.
        /// </summary>
        private int _element_starts_read = 0;

        /// <summary>
        /// Sets no state: _itr stays null, so close does nothing, initialise returns null, and
        /// advance(rc, int) reads nothing and returns 0.
        /// </summary>
        public FlowReader(RenderingContext renderingContext)
        {
        }
        public FlowReader(RenderingContext renderingContext, IntermediateFormatHeader header)
        {
            this._rc = renderingContext;
            this._context.assembler = renderingContext.getAssembler();
            this._context.document = (FODocument_Implementation)renderingContext.getDocument();
            // createIterator reads _rc, so it must follow that assignment. Because it is virtual
            // and called from a constructor, an override runs before any subclass constructor
            // body.
            this._itr = createIterator(header);
            this._context.current_itr = this._itr;
            this._elementHandler = new ElementHandler((FODocument_Implementation)_rc.getDocument());
        }
        private ElementHandler _elementHandler;
        public void close()
        {
            if (this._itr != null)
            {
                this._itr.close();
            }
        }
        public virtual ibex4.intermediateformat.IFIterator createIterator(IntermediateFormatHeader header)
        {
            return _rc.getIntermediateFormat().getFlowIterator(header);
        }
        /// <summary>
        /// Pushes from index 0 upward, so the last element ends up on top; a null array pushes
        /// nothing.
        /// </summary>
        public void initialiseStacks(ObjectWithAttributes[] stackbase)
        {
            if (stackbase != null)
            {
                for (int i = 0; i < stackbase.Length; i++)
                {
                _context.push(stackbase[i]);
                }
            }
        }
        /// <summary>
        /// Example: a main stack of LogicalPage, FORegion, FOFlow, FOBlock (bottom to top) is
        /// popped top first into the copy. The new stackbase is then pushed, and the copy is
        /// replayed from its end, giving stackbase, FOFlow, FOBlock in the original order. The flow
        /// is reparented to the containing region the context reports once the new base is in
        /// place.
        /// </summary>
        public void updateStackForNewPage(ObjectWithAttributes[] stackbase)
        {
            ExtendedList<object> wrapper_stack_copy = new ExtendedList<object>();
            ExtendedList<object> main_stack_copy = new ExtendedList<object>();
            // copy the stack frame but take out logicalpage and fo:region
            while (_context.getMainStackSize() > 0)
            {
                main_stack_copy.push_back(_context.popMainStackOnly());
            }
            while (_context.getWrapperStackSize() > 0)
            {
                wrapper_stack_copy.push_back(_context.popWrapperStackOnly());
            }
            initialiseStacks(stackbase);
            for (int i = main_stack_copy.size() - 1; i >= 0; i--)
            {
                Object o = main_stack_copy.getAt(i);
                if (o is LogicalPage || o is FORegion)
                {
                    // do nothing
                }
                else if (o is AbstractFlowOrStaticContent)
                {
                    AbstractFlowOrStaticContent fo = (AbstractFlowOrStaticContent)o;
                    fo.setParent(_context.getContainingRegion());
                    _context.pushMainStackOnly((ObjectWithAttributes)o);
                }
                else
                {
                    _context.pushMainStackOnly((ObjectWithAttributes)o);
                }
            }
            // Wrapper objects are restored the same way, bottom first and without LogicalPage or
            // FORegion entries, but are not reparented.
            for (int i = wrapper_stack_copy.size() - 1; i >= 0; i--)
            {
                Object o = wrapper_stack_copy.getAt(i);
                if (o is LogicalPage || o is FORegion)
                {
                    // do nothing
                }
                else
                {
                    _context.pushWrapperStackOnly((ObjectWithAttributes)o);
                }
            }
        }
        /**
         * Has read enough flow objects to give to the layout manager.
         */

        public virtual bool getHaveReadEnough(int countRequested, int countRead)
        {
            return countRead >= countRequested;
        }

        /// <summary>
        /// advance checks this before reading each event. Here the context is not consulted: 20
        /// requested with 19 read gives false, and 20 read gives true.
        /// </summary>
        public virtual bool getHaveReadEnoughAndCanStop(int countRequested, int countRead, XMLContext context)
        {
            if (countRead < countRequested) // we haven't read enough.
            {
                return false;
            }
            return true; // we have read enough.
        }

        /**
         * Intialise can be overridden in extending classes
         * e.g. the dynamic flow reader
         * 
         * returns the FOFlow into which the blocks are inserted.
         * 
         */
        public virtual AbstractFlowOrStaticContent initialise(AbstractFlowOrStaticContent currentFlow)
        {
            // Consumes exactly one event. It returns null when there is no iterator, the stream is
            // empty, or that event is not named flow; the event is still consumed in that last
            // case.
            if (_itr != null)
            {
                if (_itr.read())
                {
                    if ("flow".Equals(_itr.getName()))
                    {
                        ExtendedMap<string, string> extendedMap = _itr.getAttributes();
                        // The flow element count rises whether or not a flow was passed in.
                        _rc.getCurrentPageSequence().incrementFlowElementCount();
                        String flow_name = extendedMap.get("flow-name");
                        if (StringHelper.empty(flow_name))
                        {
                            throw new IbexException("flow has no flow-name attribute ");
                        }
                        // we may need to deal with flows before we receive any content for
                        // them, eg part of a page layout
                        if (currentFlow == null)
                        {
                            currentFlow = new FOFlow(_rc);
                            currentFlow.setProperties_ZOrder_Parent(extendedMap, _context, true);
                            // Can the fo:flow have these properties, note well they may not be explicit
                            for (short i = 0; i < 344; ++i)
                            {
                                if ((i != 178) && (Ids.inherited[i] == false))
                                {
                                    if (currentFlow.GetHasProperty(i))
                                    {
                                        Logger.getLogger().info("property " + Ids.names[i] + " is not applicable to a fo:flow");
                                    }
                                }
                            }

                            // Only a newly created flow is marked as output and pushed onto the
                            // context; a flow passed in is returned as it is.
                            _rc.getCurrentPageSequence().setAnyFlowsOutput(true);
                            _context.push(currentFlow);
                        }

                        return currentFlow; /* this is used to pass on the flow we are creating, so that the flow reader can be used
                                              by static reader/dynamic reader to create and initialise the flow.*/
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Sends text to CharacterProcessor when the object on top of the context accepts text. If
        /// it does not but is an ITextGoesInParentBlock, the text goes there when the nearest
        /// destination above does accept it. Returns the processor's result, or 0 when no target
        /// takes the text.
        /// </summary>
        private int characters(RenderingContext rc, XMLContext context, string text)
        {
            Object _el_stack_top = context.peek();

            if (_el_stack_top is FormattingObject)
            {
                FormattingObject fo = (FormattingObject)_el_stack_top;
                if (fo.getAllowsText() == true)
                {
                    return CharacterProcessor.characters(rc, context, text);
                }
                else 
                {
                    // or it might be a parent.
                    if (_el_stack_top is ITextGoesInParentBlock)
                    {
                        fo = (FormattingObject)context.getTextDestinationAbove(fo);
                        if (fo != null)
                        {
                            // some object further up the chain can have chars.
                            if (fo.getAllowsText() == true)
                            {
                                return CharacterProcessor.characters(rc, context, text);
                            }
                        }
                    }
                }
            }
            return 0;
        }
        /**
         * Advances from the current start type until
         * it reaches the next start type.
         */

        public virtual int advance(RenderingContext rc, int desiredElements)
        {
            int start_elements_read = 0;
            XMLEvent evt = new XMLEvent();
            evt.context = _context;
            _context.flow_reader = this;

            int chars = 0;
            // The stop test comes before _itr.read(), so no event is consumed once the batch is
            // full; with the order reversed, one event would be read and discarded at the end of
            // each batch.
            while ((_itr != null) && (!getHaveReadEnoughAndCanStop(desiredElements, start_elements_read, _context)) && _itr.read())
            {
                node_type node_type = _itr.getType();
                switch (node_type)
                {
                    case node_type.start_element:
                        _element_starts_read++;
                        _context.xml_depth++;
                        _context.setLocalName(_itr.getName());
                        ++start_elements_read;
                        rc.incrementElementCount();
                        _elementHandler.startElement(rc, _itr.getNamespaceURI(), _context, _itr.getAttributes());
                        break;

                    case node_type.characters:

                        chars = characters(rc, _context, _itr.getCharacters());
                        // Text adds to the batch count only when the processor returns more than
                        // 1. Example: 20 requested and 18 read, then text returning 5, brings the
                        // count to 23 and ends the loop.
                        if (chars > 1)
                        {
                            start_elements_read += chars;
                        }
                        break;

                    case node_type.end_element:
                        _context.xml_depth--;
                        _context.setLocalName(_itr.getName());
                        _elementHandler.endElement(rc, _context, null);
                        break;
                }
            }
            return start_elements_read;
        }

        /// <summary>
        /// Replays a secondary stream to its end into the caller's context, with no batch limit; a
        /// null iterator does nothing.
        /// </summary>
        public void advance(RenderingContext rc, XMLContext use_this_context, IFIterator secondary_iterator, bool skip_opening_element)
        {
            if (secondary_iterator == null)
            {
                return;
            }
            IFIterator original_itr = use_this_context.current_itr;
            // The context's iterator is swapped for the secondary one while it is read and
            // restored after the loop.
            use_this_context.current_itr = secondary_iterator;
            while (secondary_iterator.read())
            {
                node_type node_type = secondary_iterator.getType();
                switch (node_type)
                {
                    case node_type.start_element:

                        use_this_context.xml_depth++;
                        use_this_context.setLocalName(secondary_iterator.getName());
                        rc.incrementElementCount();
                        // Only the first start element is withheld from startElement. Its depth
                        // and local name are still updated, and its matching end element still
                        // reaches endElement.
                        if (skip_opening_element == true)
                        {
                            skip_opening_element = false; // we have skipped this one.
                        }
                        else
                        {
                            _elementHandler.startElement(rc, secondary_iterator.getNamespaceURI(), use_this_context, secondary_iterator.getAttributes());
                        }
                        break;

                    case node_type.characters:
                        characters(rc, use_this_context, secondary_iterator.getCharacters());
                        break;

                    case node_type.end_element:
                        use_this_context.xml_depth--;
                        use_this_context.setLocalName(secondary_iterator.getName());
                        _elementHandler.endElement(rc, use_this_context, null);
                        break;
                }
            }
            use_this_context.current_itr = original_itr;
        }
        /// <summary>
        /// Reads the stream into a new XMLContext seeded from the area stack, leaving the reader's
        /// own context and stacks untouched; only the flow_reader back-reference is shared. Unlike
        /// advance with a secondary iterator, it does not call rc.incrementElementCount.
        /// </summary>
        public void advanceWithNewContext(RenderingContext rc, IFIterator secondary_iterator, bool skip_opening_element, AreaStack stack)
        {
            if (secondary_iterator == null)
            {
                return;
            }
            XMLContext use_this_context = new XMLContext();
            use_this_context.current_itr = secondary_iterator;
            use_this_context.flow_reader = _context.flow_reader;
            if (stack != null)
            {
                // Objects are pushed in the order getImplStackCopy enumerates them.
                foreach (ObjectWithAttributes object_with_attributes in stack.getImplStackCopy())
                {
                    use_this_context.push(object_with_attributes);
                }
            }
            while (secondary_iterator.read())
            {
                node_type node_type = secondary_iterator.getType();
                switch (node_type)
                {
                    case node_type.start_element:

                        use_this_context.xml_depth++;
                        use_this_context.setLocalName(secondary_iterator.getName());
                        if (skip_opening_element == true)
                        {
                            skip_opening_element = false; // we have skipped this one.
                        }
                        else
                        {
                            _elementHandler.startElement(rc, secondary_iterator.getNamespaceURI(), use_this_context, secondary_iterator.getAttributes());
                        }
                        break;

                    case node_type.characters:
                        characters(rc, use_this_context, secondary_iterator.getCharacters());
                        break;

                    case node_type.end_element:
                        use_this_context.setLocalName(secondary_iterator.getName());
                        _elementHandler.endElement(rc, use_this_context, null);
                        break;
                }
            }
        }
        public int getElementStartsRead()
        {
            return _element_starts_read;
        }
        /**
         * once a page sequence has finished we want to set this back
         * to zero for following page sequences.
         **/
        public void resetElementsStartsReadCount()
        {
            _element_starts_read = 0;
        }
    }
}
