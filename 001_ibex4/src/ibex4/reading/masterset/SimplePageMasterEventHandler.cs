using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.formattingobjects.flowmaps;
using ibex4.logging;
using ibex4.logical;
using ibex4.masters;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.xml;
using System;

namespace ibex4.reading.masterset
{
    /// <summary>
    /// When a simple-page-master element is encountered.
    /// </summary>
	class SimplePageMasterEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when a simple-page-master element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			// Only null is rejected; an empty master-name passes. The exception carries no XML
			// location.
			String name = evnt.attrs.get("master-name");

			if (name == null)
			{
				throw new Exception("simple-page-master is missing required master-name attribute");
			}


			FOSimplePageMaster node = new FOSimplePageMaster(rc, name);

			node.createProperties(evnt.context, evnt.attrs);

			// The parent for an fo:simple-page-master is the document.
			node.setParent(rc.getDocument());

			// The master is registered as soon as its start tag is read, before any of its
			// regions.
			rc.getLayoutMasterSet().addPageMaster(node);

			// Pushed so that elements nested inside find it on top of the context stack.
			evnt.context.push(node);
		}
	}

    /// <summary>
    /// When an fo:region-body element is encountered.
    /// </summary>
    class BodyRegionEventHandler : RegionEventHandler
    {
        /// <summary>
        /// Called when an fo:region-body element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            // Each region handler passes its own number: body -1, before 0, after 1, start 2, end
            // 3, extension start -2, extension end -3.
            createRegionTemplate(rc, evnt.context, evnt.attrs, -1, RegionNames.XSL_REGION_BODY, "region-body");
        }
    }


    /// <summary>
    /// When an fo:region-start element is encountered.
    /// </summary>
    class StartRegionEventHandler : RegionEventHandler
    {
        /// <summary>
        /// Called when an fo:region-start element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            createRegionTemplate(rc, evnt.context, evnt.attrs, 2, RegionNames.XSL_REGION_START, "region-start");
        }
    }

    /// <summary>
    /// When an fo:region-end element is encountered.
    /// </summary>
    class EndRegionEventHandler : RegionEventHandler
    {
        /// <summary>
        /// Called when an fo:region-end element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            createRegionTemplate(rc, evnt.context, evnt.attrs, 3, RegionNames.XSL_REGION_END, "region-end");
        }
    }

    /// <summary>
    /// When an fo:extension-region-start element is encountered.
    /// </summary>
    class ExtensionRegionStartEventHandler : RegionEventHandler
    {
        /// <summary>
        /// Called when an fo:extension-region-start element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            createRegionTemplate(rc, evnt.context, evnt.attrs, -2, RegionNames.XSL_REGION_EXTENSION_START, "extension-region-start");
        }
    }

    /// <summary>
    /// When an fo:extension-region-end element is encountered.
    /// </summary>
    class ExtensionRegionEndEventHandler : RegionEventHandler
    {
        /// <summary>
        /// Called when an fo:extension-region-end element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            createRegionTemplate(rc, evnt.context, evnt.attrs, -3, RegionNames.XSL_REGION_EXTENSION_END, "extension-region-end");
        }
    }


    /// <summary>
    /// When an fo:region-before element is encountered.
    /// </summary>
    class BeforeRegionEventHandler : RegionEventHandler
    {
        /// <summary>
        /// Called when an fo:region-before element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            createRegionTemplate(rc, evnt.context, evnt.attrs, 0, RegionNames.XSL_REGION_BEFORE, "region-before");
        }
    }

    /// <summary>
    /// When an fo:region-after element is encountered.
    /// </summary>
    class AfterRegionEventHandler : RegionEventHandler
    {
        /// <summary>
        /// Called when an fo:region-after element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            createRegionTemplate(rc, evnt.context, evnt.attrs, 1, RegionNames.XSL_REGION_AFTER, "region-after");
        }
    }

    /// <summary>
    /// When a single-page-master-reference element is encountered.
    /// </summary>
    class SimplePageMasterReferenceEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when a single-page-master-reference element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			// The value is only checked for presence here; the node reads its properties from
			// attrs itself.
			String masterReference = evnt.attrs.get("master-reference");

			if (masterReference == null)
			{
				throw new Exception("single-page-master-reference is missing master-reference");
			}

			// The reference must be a direct child of a page-sequence-master. Anything else on top
			// of the stack, including a placeholder for an unknown element, throws.
			Object parent = evnt.context.peek();

			if (!(parent is FOPageSequenceMaster))
			{
				throw new IbexException(evnt.context.getXMLLocation() + " Found single-page-master-reference not contained in a page-sequence-master");
			}

			FOPageSequenceMaster seqMaster = (FOPageSequenceMaster)parent;

			FOSinglePageMasterReference node = new FOSinglePageMasterReference(rc);
			node.createProperties(evnt.context, evnt.attrs);


			// Subsequences are added in the order their elements are read.
			seqMaster.addSubsequence(node);

			evnt.context.push(node);
		}
	}

    /// <summary>
    /// When a page-sequence-master element is encountered.
    /// </summary>
	class PageSequenceMasterEventHandler : XMLEventHandler
	{

        /// <summary>
        /// Called when a page-sequence-master element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			// Unlike simple-page-master, a missing name here throws an IbexException that includes
			// the XML location.
			String name = evnt.attrs.get("master-name");

			if (name == null)
			{
				throw new IbexException(evnt.context.getXMLLocation() + " page-sequence-master is missing master-name");
			}

			FOPageSequenceMaster node = new FOPageSequenceMaster(rc, name);
			node.createProperties(evnt.context, evnt.attrs);
			node.setXMLLocation(evnt.context);
			rc.getLayoutMasterSet().addPageMaster(node);

			evnt.context.push(node);
		}
	}

    /// <summary>
    /// When a repeatable-page-master-reference element is encountered.
    /// </summary>
	class RepeatablePageMasterReferenceEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when a repeatable-page-master-reference element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			String masterReference = evnt.attrs.get("master-reference");

			if (masterReference == null)
			{
				throw new Exception("repeatable-page-master-reference is missing master-reference");
			}


			ObjectWithAttributes parent = evnt.context.peek();

			if (!(parent is FOPageSequenceMaster))
			{
				throw new IbexException(evnt.context.getXMLLocation() + " Found repeatable-page-master-reference not contained in a page-sequence-master");
			}

			FOPageSequenceMaster seqMaster = (FOPageSequenceMaster)parent;

			FORepeatablePageMasterReference node = new FORepeatablePageMasterReference(rc);
			node.createProperties(evnt.context, evnt.attrs);


			seqMaster.addSubsequence(node);


			evnt.context.push(node);

		}
	}

    /// <summary>
    /// When a repeatable-page-master-alternatives element is encountered.
    /// </summary>
    class RepeatablePageMasterAlternativesEventHandler : XMLEventHandler
    {
        /// <summary>
        /// Called when a repeatable-page-master-alternatives element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            // No attribute is required here; only the parent is checked.
            Object parent = evnt.context.peek();

            if (!(parent is FOPageSequenceMaster))
            {
                throw new IbexException(evnt.context.getXMLLocation() + " Found repeatable-page-master-alternatives not contained in a page-sequence-master");
            }


            FOPageSequenceMaster seqMaster = (FOPageSequenceMaster)parent;

            FORepeatablePageMasterAlternatives node = new FORepeatablePageMasterAlternatives(rc);
            node.createProperties(evnt.context, evnt.attrs);
            node.setXMLLocation(evnt.context);
            seqMaster.addSubsequence(node);

            evnt.context.push(node);

        }
    }

    /// <summary>
    /// When a conditional-page-master-reference element is encountered.
    /// </summary>
    class ConditionalPageMasterReferenceEventHandler : XMLEventHandler
    {
        /// <summary>
        /// Called when a conditional-page-master-reference element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            String masterReference = evnt.attrs.get("master-reference");

            if (masterReference == null)
            {
                throw new Exception("conditional-page-master-reference is missing master-reference");
            }


            // Conditional references must sit directly inside repeatable-page-master-alternatives,
            // not inside the page-sequence-master.
            ObjectWithAttributes parent = evnt.context.peek();

            if (!(parent is FORepeatablePageMasterAlternatives))
            {
                throw new IbexException(evnt.context.getXMLLocation() + " Found conditional-page-master-reference not contained in a repeatable-page-master-alternatives");
            }

            FORepeatablePageMasterAlternatives repeatablePageMasterAlternatives = (FORepeatablePageMasterAlternatives)parent;

            ConditionalPageMasterReference conditionalPageMasterReference = new ConditionalPageMasterReference(rc);
            conditionalPageMasterReference.createProperties(evnt.context, evnt.attrs);


            // Added in the order read, which fixes the order the alternatives are held in.
            repeatablePageMasterAlternatives.add(conditionalPageMasterReference);


            evnt.context.push(conditionalPageMasterReference);

        }
    }

    /// <summary>
    /// When an fo:flow-map element is encountered.
    /// </summary>
	class FlowMapEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when an fo:flow-map element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			String flowMapName = evnt.attrs.get("flow-map-name");

			// Here an empty name is rejected as well as a missing one; the master handlers above
			// reject only null.
			if (StringHelper.empty(flowMapName))
			{
				throw new Exception("flow-map element is missing flow-map-name");
			}

			FOFlowMap flowMap = new FOFlowMap(rc);

			flowMap.setProperties_ZOrder_Parent(evnt.attrs, evnt.context, true);

			// The flow map is registered even before its assignments are read; they are attached
			// to it as they arrive.
			rc.getLayoutMasterSet().addFlowMap(flowMap);

			evnt.context.push(flowMap);
		}
	}

    /// <summary>
    /// When an fo:flow-assignment element is encountered.
    /// </summary>
	class FlowAssignmentEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when an fo:flow-assignment element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			FOFlowAssignment flowAssignment = new FOFlowAssignment(rc);
			flowAssignment.setProperties_ZOrder_Parent(evnt.attrs, evnt.context, true);

			Object parent = evnt.context.peek();


			// In the flow-map handlers a wrong parent only logs a warning. The node is then
			// attached to nothing, unlike the page-master references, which throw.
			if (!(parent is FOFlowMap))
			{
				Logger.getLogger().warning(flowAssignment.getXMLLocation() + " found an fo:flow-assignment but its immediate parent is not an fo:flow-map element");
			}
			else
			{
				FOFlowMap flowMap = (FOFlowMap)parent;
				flowMap.push_back(flowAssignment);
			}
			// Pushed even when detached, so nested elements see it as their parent and its end
			// element pops it.
			evnt.context.push(flowAssignment);
		}
	}

    /// <summary>
    /// When an fo:flow-source-list element is encountered.
    /// </summary>
	class FlowSourceListEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when an fo:flow-source-list element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			FOFlowSourceList flowSourceList = new FOFlowSourceList(rc);
			flowSourceList.setProperties_ZOrder_Parent(evnt.attrs, evnt.context, true);

			Object parent = evnt.context.peek();

			// Source and target lists are attached by separate setters on the assignment, so each
			// goes to its own slot.
			if (!(parent is FOFlowAssignment))
			{
				Logger.getLogger().warning(flowSourceList.getXMLLocation() + " found an fo:flow-source-list but its immediate parent is not an fo:flow-assignment element");
			}
			else
			{
				FOFlowAssignment flowAssignment = (FOFlowAssignment)parent;

				flowAssignment.setSource(flowSourceList);
			}

			evnt.context.push(flowSourceList);

		}
	}

    /// <summary>
    /// When an fo:flow-target-list element is encountered.
    /// </summary>
	class FlowTargetListEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when an fo:flow-target-list element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			FOFlowTargetList flowTargetList = new FOFlowTargetList(rc);
			flowTargetList.setProperties_ZOrder_Parent(evnt.attrs, evnt.context, true);

			Object parent = evnt.context.peek();

			if (!(parent is FOFlowAssignment))
			{
				Logger.getLogger().warning(flowTargetList.getXMLLocation() + " found an fo:flow-target-list but its immediate parent is not an fo:flow-assignment element");
			}
			else
			{
				FOFlowAssignment flowAssignment = (FOFlowAssignment)parent;
				flowAssignment.setTarget(flowTargetList);
			}

			evnt.context.push(flowTargetList);
		}
	}
    /// <summary>
    /// When an fo:flow-name-specifier element is encountered.
    /// </summary>
	class FlowNameSpecifierEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when an fo:flow-name-specifier element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			FOFlowNameSpecifier flowNameSpecifier = new FOFlowNameSpecifier(rc);
			flowNameSpecifier.setProperties_ZOrder_Parent(evnt.attrs, evnt.context, true);

			Object parent = evnt.context.peek();

			// Flow names belong in a source list and region names in a target list; a name found
			// elsewhere is dropped with a warning.
			if (!(parent is FOFlowSourceList))
			{
				Logger.getLogger().warning(flowNameSpecifier.getXMLLocation() + " found an fo:flow-name-specifier but its immediate parent is not an fo:flow-source-list element");
			}
			else
			{
				FOFlowSourceList flowSourceList = (FOFlowSourceList)parent;
				flowSourceList.push_back(flowNameSpecifier);
			}

			evnt.context.push(flowNameSpecifier);

		}
	}

    /// <summary>
    /// When an fo:region-name-specifier element is encountered.
    /// </summary>
	class RegionNameSpecifierEventHandler : XMLEventHandler
	{
        /// <summary>
        /// Called when an fo:region-name-specifier element is encountered.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="evnt"></param>
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{


			FORegionNameSpecifier regionNameSpecifier = new FORegionNameSpecifier(rc);
			regionNameSpecifier.setProperties_ZOrder_Parent(evnt.attrs, evnt.context, true);

			Object parent = evnt.context.peek();

			if (!(parent is FOFlowTargetList))
			{
				Logger.getLogger().warning(regionNameSpecifier.getXMLLocation() + " found an fo:region-name-specifier but its immediate parent is not an fo:flow-target-list element");
			}
			else
			{
				FOFlowTargetList flowTargetList = (FOFlowTargetList)parent;
				flowTargetList.push_back(regionNameSpecifier);
			}

			evnt.context.push(regionNameSpecifier);
		}
	}

}
