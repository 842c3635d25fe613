using System;
using ibex4.constants;
using ibex4.collections;
using ibex4.xml;
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.utils.helpers;

namespace ibex4.reading.ps{
	
	internal class StaticContentReader : FlowReader {
		
		/// <summary>
		/// The iterator comes from createIterator, so reading stops at the matching static-content
		/// end.
		/// </summary>
		public StaticContentReader(RenderingContext rc, IntermediateFormatHeader header) : base(rc, header){}

		/// <summary>
		/// Subclasses change which element the subset ends on by overriding this method.
		/// </summary>
		public override IFIterator createIterator(IntermediateFormatHeader header){
			return _rc.getIntermediateFormat().getStaticContentIterator(header);
		}

		
		/// <summary>
		/// reads the first dom message, adding properties
		// to the passed dom element and returning
		// this element. if the passed element == null, a new element is
		// created
		/// </summary>
		public override AbstractFlowOrStaticContent initialise(AbstractFlowOrStaticContent currentFlow){
			// Returns null when there is no iterator, nothing can be read, or the first element is
			// not static-content.
			if(_itr != null){
				if(_itr.read()){
					if("static-content".Equals(_itr.getName())){
						ExtendedMap<String, String> attributes = _itr.getAttributes();
						
						// get the flow name
						string flow_name = attributes.get("flow-name");
						
						// A missing or empty flow-name is a hard error, because the content cannot
						// be placed without it.
						if(StringHelper.empty(flow_name)){
							throw new Exception("static-content at line " + _itr.getLineNumber() + " has no flow-name attribute ");
						}
						// initialisation
						if(currentFlow == null){
							currentFlow = new FOStaticContent(_rc);

							// when static-contents are separated from the fo tree, they are sometimes
							// disconnected form the fo "parent" which determined if it was the first
							// .. they don't have valid parents. "first" is an inherited property
							// which is important for some things
							currentFlow.setProperties_ZOrder_Parent(attributes, _context, true);
							// This walks property ids 0 to 343 and logs, without failing, every
							// non-inherited property set here, skipping id 178.
							for(short ii=0; ii < 344; ii++){
								if(ii != 178 && (!Ids.inherited[ii]) && currentFlow.GetHasProperty(ii)){
									ibex4.logging.Logger.getLogger().info("property " + Ids.names[ii] + " is not applicable to a static-content");
								}
							}
							// Pushed only when newly created, so later children resolve against
							// this element.
							_context.push(currentFlow);					
						}

						return currentFlow;
					}
				}
			}
			
			return null;
		}

		/// <summary>
		/// Always false, so a read count never ends a static-content read early.
		/// </summary>
		public override bool getHaveReadEnough(int countRequested, int countRead) {
			return false;
		}
	}
}
