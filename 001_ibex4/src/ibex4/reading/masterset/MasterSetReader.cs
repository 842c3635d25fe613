/*
 * Reads the layout master set: page masters and their regions, page-sequence masters with their
 * page-master references, and flow maps with their parts. Each element's local name selects the
 * handler that receives it. The walk ends at the end element whose top stacked node is the
 * FOLayoutMasterSet.
 */
using ibex4.formattingobjects;
using ibex4.intermediateformat;

namespace ibex4.reading.masterset {
internal class MasterSetReader : XMLEventReader {
    public MasterSetReader() {
        _eventMap.Add("simple-page-master",                     new SimplePageMasterEventHandler());
        _eventMap.Add("region-body",                            new BodyRegionEventHandler());
        _eventMap.Add("region-start",                           new StartRegionEventHandler());
        _eventMap.Add("region-end",                             new EndRegionEventHandler());
        _eventMap.Add("extension-region-start",                 new ExtensionRegionStartEventHandler());
        _eventMap.Add("extension-region-end",                   new ExtensionRegionEndEventHandler());
        _eventMap.Add("region-before",                          new BeforeRegionEventHandler());
        _eventMap.Add("region-after",                           new AfterRegionEventHandler());
        _eventMap.Add("single-page-master-reference",           new SimplePageMasterReferenceEventHandler());
        _eventMap.Add("page-sequence-master",                   new PageSequenceMasterEventHandler());
        _eventMap.Add("repeatable-page-master-reference",       new RepeatablePageMasterReferenceEventHandler());
        _eventMap.Add("repeatable-page-master-alternatives",    new RepeatablePageMasterAlternativesEventHandler());
        _eventMap.Add("conditional-page-master-reference",      new ConditionalPageMasterReferenceEventHandler());
        // These six names match the classes in formattingobjects.flowmaps. A map holds
        // assignments, each with a source list of flow names and a target list of region names.
        _eventMap.Add("flow-map",                               new FlowMapEventHandler());
        _eventMap.Add("flow-assignment",                        new FlowAssignmentEventHandler());
        _eventMap.Add("flow-source-list",                       new FlowSourceListEventHandler());
        _eventMap.Add("flow-target-list",                       new FlowTargetListEventHandler());
        _eventMap.Add("flow-name-specifier",                    new FlowNameSpecifierEventHandler());
        _eventMap.Add("region-name-specifier",                  new RegionNameSpecifierEventHandler());
        _eventMap.Add("layout-master-set",                      new LayoutMasterSetEventHandler());
   }
   protected override IFIterator getIterator(IntermediateFormat iform) {
       return iform.getLayoutMasterSetIterator();
   }
   /// <summary>
   /// Because the walk stops at the master set's end element, any later elements in this section
   /// are not read.
   /// </summary>
   protected override bool finished(logical.ObjectWithAttributes node) {
       return node is FOLayoutMasterSet;
   }
}
}
