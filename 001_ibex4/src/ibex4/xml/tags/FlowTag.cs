/*
 * Opens a flow inside a page-sequence. It checks the parent and allows only the first flow per
 * page sequence. It builds the flow object, reports properties that do not apply to it, and tells
 * the assembler which region name now receives content.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class FlowTag : Tag
	{
		public override void start (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			ObjectWithAttributes top = context.peek ();
			if (!(top is FOPageSequence)) {
				// Any parent other than a page-sequence is fatal.
				throw new IbexException (context.getXMLLocation () + " Found a flow element not inside a page-sequence element");
			}
			var page_sequence = (FOPageSequence)top;
			if (page_sequence.getFlowElementCount () > 0) {
				Logger.getLogger ().warning ("A page sequence with master-reference '" + page_sequence.@get (Ids.MASTER_REFERENCE).getString (page_sequence) + "' contains more than one fo:flow.  The XSL-FO standard requires that a fo:page-sequence contain exactly one fo:flow. All but the first one are ignored");
				// Extra flows are skipped entirely, content included.
				context.current_itr.skipRestOfCurrentElement ();
			} else {
				page_sequence.incrementFlowElementCount ();
				string flow_name = attrs ["flow-name"];
				// A missing or empty flow-name is fatal, raised after the flow count was already
				// incremented.
				if (StringHelper.empty (flow_name)) {
					throw new IbexException ("flow has no flow-name attribute ");
				}
				var flow = new FOFlow (rc);
				flow.setProperties_ZOrder_Parent (attrs, context, true);
				for (short id = 0; id < 344; id++) {
					// Reports each set property among ids 0 to 343 that is not inherited, other
					// than id 178.
					if (id != 178 && !Ids.inherited [id] && flow.GetHasProperty (id)) {
						Logger.getLogger ().info ("property " + Ids.names [id] + " is not applicable to a fo:flow");
					}
				}
				context.push (flow);
				page_sequence.setAnyFlowsOutput (true);
				context.assembler.setCurrentRegionName (flow_name);
			}
		}
	}
}
