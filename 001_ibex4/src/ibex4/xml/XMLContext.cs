using System;
using System.Xml;
using System.Text;
using ibex4.logical;
using ibex4.collections;
using ibex4.reading.ps;
using ibex4.intermediateformat;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.regions;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.xml{
	/// <summary>
	/// this class is an XML reader context. 
	/// methods of the class are used
	/// by llc to maintain mappings between XML elements
	/// as they stream in, and the ObjectWithAttributes and Area
	/// objects that represent logical and physical areas
	/// </summary>
	internal class XMLContext {

		/// <summary>
		/// current XML element qname
		/// </summary>
		private string _local_name;
		
		/// <summary>
		/// flow, static-content and intermediate format iterator
		/// objects. The flow_reader objects wrap the iterators. The flow
		/// readers return El objects representing physical areas. The DO
		/// methods place stuff on main_stack, which gets treated
		/// as a stack of inline-wrappers
		/// </summary>
		public FlowReader flow_reader;
		public IFIterator current_itr;
		public int xml_depth;
		private NameTable _nt = new NameTable();
		private XmlParserContext _xmlParserContext;
		
		/// <summary>
		/// every do_X method places something on this stack
		/// </summary>
		private AreaStack _main_stack = new AreaStack();
		private AreaStack _stack_with_wrappers = new AreaStack();
		/// <summary>
		/// we ensure empty blocks have valid ids by adding invisible text, but
		/// this empty text confuses the non-deterministic FO-object-to-area mapping, 
		/// so we track prevailing inlines
		/// </summary>
		private AreaStack _prevailing_inlines = new AreaStack();
		
		/// <summary>
		/// the Assembly object used to assemble ALAs for each element on the stack
		/// </summary>
		public Assembler assembler;

		/// <summary>
		/// the document being formatted
		/// </summary>
		public FODocument_Implementation document;
	
		/// <summary>
		/// Binds the "fo" prefix in the shared name table so the parser context resolves XSL-FO
		/// names.
		/// </summary>
		public XMLContext() {

			// initialize NameTable and XmlNamespaceManager
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(_nt);
			nsmgr.AddNamespace("fo", "http://www.w3.org/1999/XSL/Format");

			_xmlParserContext = new XmlParserContext(_nt, nsmgr, null, XmlSpace.None);

		}
		public XMLContext(int depth) {
		}

		/// <summary>
		/// Returns null rather than throwing on an empty stack, so callers can test the top without
		/// checking the size first.
		/// </summary>
		public ObjectWithAttributes peek(){
			if(_main_stack.size() == 0) return null;
			return _main_stack.peek();
		}
		
		public int getMainStackSize(){
			return _main_stack.size();
		}

		public int getWrapperStackSize(){
			return _stack_with_wrappers.size();
		}
		
		/// <summary>
		/// push something onto both stacks
		/// </summary>
		public void push(ObjectWithAttributes e){
			_main_stack.push(e);
			_stack_with_wrappers.push(e);
		}
		/// <summary>
		/// push something onto main stack, used
		/// in do_LocationPropertyWrapper -stuff
		/// </summary>
		public void pushMainStackOnly(ObjectWithAttributes e){
			// The wrapper stack is not touched. Pair this with popMainStackOnly, or a later pop()
			// removes an unrelated wrapper entry.
			_main_stack.push(e);
		}
		/// <summary>
		/// restore an inline and the wrappers,
		/// used after a float has been
		/// processed, when all intermediate elements
		/// have been popped
		/// </summary>
		public void restoreInlineAndWrappers(ObjectWithAttributes inline, ExtendedList<object> wrappers){
			// at this point, _stack_with_wrappers has the 
			// wrappers, in left right order
			_main_stack.push(inline);
			// The inline goes on both stacks. The wrappers that follow go only on the wrapper
			// stack.
			_stack_with_wrappers.push(inline);
			// An empty wrapper list restores only the inline.
			if(!ExtendedList<object>.empty(wrappers)){
				// Iterating the reversed list pushes the first wrapper last, so it ends up on top
				// of the wrapper stack.
				foreach(ObjectWithAttributes w in wrappers.reversed()){
					_stack_with_wrappers.push(w);
				}
			}
		}
		/// <summary>
		/// blankOutChildrenForEmptyFOObjects leaves an active
		/// inline wrapper on the stack (the last one), so tell the
		/// stacks about it
		/// </summary>
		public void pushWrapper(ObjectWithAttributes e){
			_stack_with_wrappers.push(e);
			// Only FOInline wrappers are tracked as prevailing inlines, and popWrapper relies on
			// this pairing.
			if(e is ibex4.formattingobjects.inline.FOInline){
				_prevailing_inlines.push(e);
			}
		}

		public void pushWrapperStackOnly(ObjectWithAttributes e){
			_stack_with_wrappers.push(e);
		}

		/// <summary>
		/// Pops the wrapper stack only. Returns the matching prevailing inline when the popped
		/// entry is an FOInline, otherwise null, so a null result does not mean the stack was
		/// empty.
		/// </summary>
		public ObjectWithAttributes popWrapper(){
			ObjectWithAttributes e = _stack_with_wrappers.pop();
			if(e is  ibex4.formattingobjects.inline.FOInline){
				return _prevailing_inlines.pop();
			}
			return null;
		}

		public AreaStack getPrevailingInlines(){
			return _prevailing_inlines;
		}
		
		public ObjectWithAttributes peekWrapperStack(){
			if(_stack_with_wrappers.size() == 0) return null;
			return _stack_with_wrappers.peek();
		}
		/// <summary>
		/// pop something off both stacks
		/// </summary>
		public ObjectWithAttributes pop(){
			// Returns the main stack entry. The wrapper entry is discarded, and it may differ from
			// the returned object if wrappers were pushed on their own.
			ObjectWithAttributes aa = _main_stack.pop();
			_stack_with_wrappers.pop();
			return aa;
		}

		/// <summary>
		/// Only the top of the main stack is checked. If it is not a text destination, the result
		/// is null and nothing further down is searched.
		/// </summary>
		public ibex4.interfaces.ITextDestination peekTextDestination(){
			if(_main_stack.size() == 0) return null;
			object aa = _main_stack.peek();
			if(aa is ibex4.interfaces.ITextDestination) return (ibex4.interfaces.ITextDestination)aa;
			return null;
		}
		public ibex4.interfaces.ITextDestination getTextDestinationAbove(ObjectWithAttributes target){
			return _main_stack.getTextDestinationAbove(target);
		}

		public ibex4.interfaces.ITextDestination getTextDestination(){
			return _main_stack.getTextDestination();
		}

		public string getXMLLocation(){
			StringBuilder buff = new StringBuilder();
			if(current_itr != null){
				buff.Append("line ").Append(current_itr.getLineNumber()).Append(" pos ").Append(current_itr.getLinePosition());
			}
			return buff.ToString();
		}

		public void setLocalName(string arg){
			_local_name = arg;
		}

		public string getLocalName(){
			return _local_name;
		}


		public AreaStack getAreaStack(){
			return _main_stack;
		}

		public ExtendedList<ObjectWithAttributes> getStackForIteration(){
			// Works on a copy, so callers may push or pop while iterating. Reversing puts the most
			// recently pushed object first.
			return _main_stack.getImplStackCopy().reversed();
		}
		
		/// <summary>
		/// go back upstack and get the first property with the
		/// given id
		/// </summary>
		public ibex4.properties.Property getAttributeGoingBackUpStack(short id){
			// The first match wins, so the nearest object's value shadows outer ones. Returns null
			// when no object on the stack has the property.
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o.GetHasProperty(id)){
					return o.internalGet(id);
				}
			}
			return null;
		}
		
		/// <summary>
		/// go back up the flow object stack and return the
		/// containing FORegion
		/// </summary>
		public FORegion getContainingRegion(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is FORegion) return (FORegion) o;
			}
			return null;
		}

		/// <summary>
		/// return the containing reference area object
		/// </summary>
		public ObjectWithAttributes getContainingReferenceArea() {
			foreach (ObjectWithAttributes o in this.getStackForIteration()) {
				// Matches any object implementing AReferenceArea, whatever its concrete class.
				if(o is ibex4.interfaces.AReferenceArea) return (ObjectWithAttributes) o;
			}
			return null;
		}
		
		/// <summary>
		/// go back up the flow object stack and return the
		/// containing FOTableHeaderOrFooter
		/// </summary>
		public FOTableHeaderOrFooter getContainingTableHeaderOrFooter(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is FOTableHeaderOrFooter) return (FOTableHeaderOrFooter) o;
			}
			return null;
		}

		/// <summary>
		/// go back up the flow object stack and return the
		/// containing FOTableRow
		/// </summary>
		public FOTableRow getContainingTableRow(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is FOTableRow) return (FOTableRow) o;
			}
			return null;
		}
		
		/// <summary>
		/// go back up the flow object stack and return the
		/// containing FOTableBody
		/// </summary>
		public FOTableBody getContainingTableBody(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is FOTableBody) return (FOTableBody) o;
			}
			return null;
		}

		/// <summary>
		/// go back up the flow object stack and return the
		/// containing FOList-block
		/// </summary>
		public FOListBlock getContainingListBlock(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is FOListBlock) return (FOListBlock) o;
			}
			return null;
		}

		/// <summary>
		/// go back up the flow object stack and return the
		/// containing block
		/// </summary>
		public FOBlock getContainingBlock(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is FOBlock){
					return (FOBlock) o;
				}
			}
			return null;
		}
		
		/// <summary>
		/// go back up the flow object stack and return the
		/// containing table
		/// </summary>
		public FOTable getContainingTable(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is FOTable) return (FOTable) o;
			}
			return null;
		}
		/// <summary>
		/// go back up the flow object stack and return the
		/// containing static content
		/// </summary>
		public FOStaticContent getContainingStaticContent(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is FOStaticContent) return (FOStaticContent) o;
			}
			return null;
		}

		public AbstractFlowOrStaticContent getContainingFlowOrStaticContent(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is AbstractFlowOrStaticContent) return (AbstractFlowOrStaticContent) o;
			}
			return null;
		}
		
		public FOIndexPageCitationList getContainingIndexPageCitationList(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is FOIndexPageCitationList) return (FOIndexPageCitationList) o;
			}
			return null;
		}

		public FOIndexKeyReference getContainingIndexKeyReference(){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				if(o is FOIndexKeyReference) return (FOIndexKeyReference) o;
			}
			return null;
		}
		
		/// <summary>
		/// discover the type of ancestor object/area on the
		/// stack. will skip over inlines
		/// </summary>
		public ObjectWithAttributes getGoingBackUpStack(Type[] requiredTypes){
			// Compares exact runtime types with Equals, so subclasses of a listed type do not
			// match, unlike the "is" checks in the getContaining methods.
			foreach(ObjectWithAttributes o in getStackForIteration()){
				Type t = o.GetType();
				for(int i=0; i < requiredTypes.Length; i++){
					if(t.Equals(requiredTypes[i])) return o;
				}
			}
			return null;
		}

		/// <summary>
		/// Each object is checked against requiredTypes before failTypes, so a type listed in both
		/// is returned. Meeting a fail type first ends the search with null.
		/// </summary>
		public ObjectWithAttributes getGoingBackUpStack(Type[] requiredTypes, Type[] failTypes){
			foreach(ObjectWithAttributes o in getStackForIteration()){
				Type t = o.GetType();
				for(int i=0; i < requiredTypes.Length; i++){
					if(t.Equals(requiredTypes[i])) return o;
				}
				for(int i=0; i < failTypes.Length; i++){
					if(t.Equals(failTypes[i])) return null;
				}

			}
			return null;
		}
		
		public AreaStack getFOStack(){
			return _main_stack;
		}		

		public ObjectWithAttributes popMainStackOnly(){
			// The wrapper stack is not touched. This is the counterpart of pushMainStackOnly.
			ObjectWithAttributes aa = _main_stack.pop();
			return aa;
		}
		public ObjectWithAttributes popWrapperStackOnly(){
			ObjectWithAttributes aa = _stack_with_wrappers.pop();
			return aa;
		}

	}
}
