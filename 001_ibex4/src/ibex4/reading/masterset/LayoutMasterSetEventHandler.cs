using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.masters;
using ibex4.renderer;
using ibex4.xml;
using System;

namespace ibex4.reading.masterset
{
    /// <summary>
    /// When a layout-master-set element is encountered.
    /// </summary>
	class LayoutMasterSetEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when a layout-master-set element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			FOLayoutMasterSet node = new FOLayoutMasterSet(rc);

			// This node will not have any attributes

			// Push underlying FO as the context
			// All child elements of a LayoutMasterSet (PageSequenceMaster, SimplePageMaster) will
			// add themselves into the LayoutMasterSet
			evnt.context.push(node);

			// Stored on the rendering context so later handlers can reach the master set.
			rc.setLayoutMasterSet(node);

			// The master set's parent is always the document held by the rendering context.
			node.setParent(rc.getDocument());

		}
	}

    /// <summary>
    /// Region event handler
    /// </summary>
	class RegionEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Creates the specified region and adds it to the current simple-page-master.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        /// <param name="index"></param>
        /// <param name="defaultName"></param>
        /// <param name="errMsgName"></param>
		protected void createRegionTemplate(RenderingContext rc, XMLContext context, ExtendedMap<String, String> attrs, int index, String defaultName, String errMsgName)
		{
			Object parent = context.peek();

			// Only a simple-page-master on top of the context stack is accepted; any other parent,
			// including another region, raises an error.
			if (!(parent is FOSimplePageMaster))
			{
				throw new IbexException(context.getXMLLocation() + " Found " + errMsgName + " element not inside a simple-page-master element");
			}

			FOSimplePageMaster simplePageMaster = (FOSimplePageMaster)parent;

			// this value will only be null if it is not specified, in that case, set it to the default name
			//
			String region_name = attrs.get("region-name");

			if (region_name == null)
			{
				// This changes the caller's attribute map, so the default name is seen by property
				// creation below and by anything reading attrs later.
				attrs["region-name"] = defaultName;
			}

			RegionTemplateInPageMaster zoneTemplate = new RegionTemplateInPageMaster(rc);
			zoneTemplate.setProperties_ZOrder_Parent(attrs, context, true);

			// now detect if this is the extension-start/end regions.
			if (index == -2)
			{

				// Index -2 marks the extension start region and -3 the end region. Both attach to
				// the first body region, so a body region must be declared earlier. Without one,
				// only a severe message is logged and the template is not attached.
				ExtendedList<Object> lst = simplePageMaster.getBodyRegionTemplates();

				if (ExtendedList<object>.empty(lst))
				{
					Logger.getLogger().severe("cannot have a fo:extension-region-* without first declaring a body region");
				}
				else
				{
					RegionTemplateInPageMaster body = (RegionTemplateInPageMaster)lst.first();

					body.setExtensionRegionStartTemplate(zoneTemplate);
				}
			}
			else if (index == -3)
			{
				ExtendedList<Object> lst = simplePageMaster.getBodyRegionTemplates();

				if (ExtendedList<object>.empty(lst))
				{
					Logger.getLogger().severe("cannot have a fo:extension-region-* without first declaring a body region");
				}
				else
				{
					RegionTemplateInPageMaster body = (RegionTemplateInPageMaster)lst.first();

					body.setExtensionRegionEndTemplate(zoneTemplate);
				}
			}
			else
			{
				// Any other index is passed straight to addRegion as the region's slot.
				simplePageMaster.addRegion(index, zoneTemplate);
			}

			// Pushed in every branch, even when not attached, so child elements see this region as
			// their parent.
			context.push(zoneTemplate);
		}

	}
}
