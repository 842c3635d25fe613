/*
 * Turns a float element into either an ordinary block or a float tied to an anchor. With no float
 * attribute, "none", or a float inside static content, it builds a plain FOBlock. Otherwise it
 * creates an anchor whose placement depends on the element on top of the context stack. It then
 * creates a side or before float, links float and anchor to each other, parents the float to the
 * containing reference area and pushes it.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.xml.tags
{
	internal class FloatTag : TagForElementsWhichCanBeBlockOrInline
	{
		public override void start (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs)
		{
			string float_value = "none";
			if (attrs != null && attrs.@get ("float") != null) {
				float_value = attrs.@get ("float");
			}
			FOStaticContent static_content = context.getContainingStaticContent ();
			if (static_content != null) {
				// Floats inside static content are forced to none, so a plain block is produced
				// instead.
				Logger.getLogger ().info ("float element at " + context.getXMLLocation () + " cannot be contained in static-content element");
				float_value = "none";
			}
			if ("none".Equals (float_value)) {
				generateBlockWithClass (rc, context, attrs, XSLClass.UNDEFINED);
			} else {
				IFloatAnchor anchor = null;
				ObjectWithAttributes top = context.peek ();
				// Directly under a flow, the anchor gets its own block, which goes to the
				// containing region as an unpositioned block rather than into the flow.
				if (top is FOFlow) {
					var anchor_block = new FOBlock (rc);
					var flow_anchor = new FOFloatAnchor_InlineLevel (rc);
					anchor_block.setProperties_ZOrder_Parent (null, context, true);
					anchor_block.push_back ((InlineLevelNode)flow_anchor);
					flow_anchor.setParent (anchor_block);
					FORegion region = context.getContainingRegion ();
					if (region != null) {
						region.addUnpositionedNormalBlock (anchor_block);
					}
					anchor = flow_anchor;
				} else if (top is BlockOrInlineLevelNode) {
					var parent = (BlockOrInlineLevelNode)context.peek ();
					// A parent that takes inline children gets the anchor directly; otherwise the
					// anchor is wrapped in a new block pushed onto the block parent.
					if (parent.getCanContainInlineLevelChildren ()) {
						var inline_parent = parent as IPushbackInlineChild;
						if (inline_parent != null) {
							InlineLevelNode inline_anchor = new FOFloatAnchor_InlineLevel (rc);
							inline_anchor.setProperties_ZOrder_Parent (attrs, context, true);
							inline_parent.push_back (inline_anchor);
							anchor = (IFloatAnchor)inline_anchor;
						}
					} else {
						var block_parent = parent as IPushbackBlockChild;
						if (block_parent != null) {
							var anchor_block = new FOBlock (rc);
							anchor_block.setProperties_ZOrder_Parent (null, context, true);
							var block_anchor = new FOFloatAnchor_InlineLevel (rc);
							block_anchor.setParent (anchor_block);
							block_anchor.setProperties_ZOrder_Parent (attrs, context, false);
							anchor_block.push_back ((InlineLevelNode)block_anchor);
							anchor = block_anchor;
							block_parent.push_back (anchor_block);
						}
					}
				}
				// No anchor means the top element could not hold one, so the element produces
				// nothing and nothing is pushed.
				if (anchor == null) {
					return;
				}
				FOFloatBase float_object = null;
				if ("left".Equals (float_value) || "start".Equals (float_value)) {
					float_object = new FOFloat_Side (rc, float_style.left, float_value);
				} else if ("right".Equals (float_value) || "end".Equals (float_value)) {
					float_object = new FOFloat_Side (rc, float_style.right, float_value);
				} else if ("inside".Equals (float_value)) {
					float_object = new FOFloat_Side (rc, float_style.inside, float_value);
				} else if ("outside".Equals (float_value)) {
					float_object = new FOFloat_Side (rc, float_style.outside, float_value);
				} else if ("before".Equals (float_value)) {
					float_object = new FOFloat_Before (rc, float_value);
				} else {
					// Any unrecognised value falls back to a left side float.
					float_object = new FOFloat_Side (rc, float_style.left, float_value);
				}
				if (float_object != null && context != null) {
					AbstractFlowOrStaticContent flow = context.getContainingFlowOrStaticContent ();
					if (flow != null) {
						float_object.appendInheritedAttributes (flow);
					}
				}
				float_object.setProperties_ZOrder_Parent (attrs, context, false);
				// Raises the float one step above the z-order taken from its attributes.
				float_object.z_index++;
				anchor.setFloat (float_object);
				float_object.setAnchor (anchor);
				ObjectWithAttributes reference_area = context.getContainingReferenceArea ();
				float_object.setParent (reference_area);
				context.push (float_object);
				rc.setFloatsUsed (true);
			}
		}

		/// <summary>
		/// Plain-block path: the block is attached through the base tag and then pushed, so later
		/// children go inside it.
		/// </summary>
		private void generateBlockWithClass (RenderingContext rc, XMLContext context, ExtendedMap<string, string> attrs, string xsl_class)
		{
			var block = new FOBlock (rc);
			block.setProperties_ZOrder_Parent (attrs, context, true);
			block.xsl_class = xsl_class;
			base.attachChildObjectToParent (context, block);
			context.push (block);
		}
	}
}
