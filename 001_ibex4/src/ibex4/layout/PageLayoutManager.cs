/*
 * Lays out a page's regions by two paths. layoutBodyRegion fits the body region's main reference
 * area to the region and promotes break-after properties. It then lays out the unpositioned blocks
 * through LayoutManager, aligns the region, sizes the footnote area and flags footnotes still
 * pending. layoutStaticRegions lays out each other used region with its own LayoutManager and
 * AreaStack, then applies bidi, alignment and overflow reporting.
 */
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.interfaces;
using ibex4.regions;
using ibex4.collections;
using ibex4.visitors;
using ibex4.renderer;
using ibex4.formatters;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;
using ibex4.constants;

namespace ibex4.layout {
internal class PageLayoutManager {
    public void layoutBodyRegion(
        RenderingContext rc,
        AreaStack stack,
        LogicalPage page,
        ExtendedList<object> pendingBlocks,
        ExtendedList<FOFootnoteBody> pendingFootnotes,
        bool data_is_complete) {
        FORegion region;
        region = stack.getRegion();
        if(region == null) {
            return;
        }
        // Work is needed when any normal block, footnote or before-float is still unpositioned.
        // Otherwise a no_content result is recorded on rc and nothing is laid out.
        bool processingNeeded = !(
                ExtendedList<BlockLevelNode>.empty(region.getUnpositionedNormalBlocks()) &&
                ExtendedList<FOFootnoteBody>.empty(region.getUnpositionedFootnoteBlocks())
        ) || !ExtendedList<FOFloat_Before>.empty(region.getUnpositionedBeforeFloats());
        if(!processingNeeded) {
            FormattingResult res = new FormattingResult();
            res.no_content = true;
            rc.setLastFormattingResult(res);
            return;
        }
        LayoutManager lm = new LayoutManager();
        MainReferenceArea mra = region.getMainReferenceArea();
        mra.setAreaFieldsAndColorsFrom(region, true, false);
        // The main reference area takes the region's content height and width as both its content
        // and its allocation sizes before its children are placed.
        mra.content_block_progression_dimension = mra.allocation_block_progression_dimension =
            region.content_block_progression_dimension;
        mra.content_ipd = mra.allocation_ipd = region.content_ipd;
        ExtendedList<BlockLevelNode> children = region.getUnpositionedNormalBlocks();
        // Runs on the unpositioned blocks before layoutRegion sees them.
        promoteAnyBreakAftersOnLastChildren(region, children);
        lm.layoutRegion(
            rc, stack, children,
            pendingBlocks, pendingFootnotes,
            data_is_complete
        );
        region.performPostLayoutExpansionAndAlignment(rc);
        // The footnote area is sized only when it holds content and the region reports a positive
        // footnote height.
        if(!region.getFootnoteReferenceArea().empty() && region.getHeightOfFootnotes() > 0) {
            layoutFootnotes(rc, page, region);
        }
        // Footnotes still in pendingFootnotes after layout are flagged as pending from a previous
        // page.
        foreach(FOFootnoteBody fob in pendingFootnotes) {
            fob.containingFootnote.setPendingFromPreviousPageFlag(true);
        }
    }
    public void layoutStaticRegions(LogicalPage page) {
        ExtendedList<object> body_regions;
        body_regions = page.getBodyRegions();
        RenderingContext rc;
        rc = page.getRC();
        ExtendedList<object> used_regions;
        used_regions = page.getUsedRegions();
        foreach(FORegion rg in used_regions) {
            if(rg.empty()) {
                continue;
            }
            if(body_regions != null && body_regions.contains(rg)) {
                // we must skip over body regions
                if(!rc.getAssembler().getForcingBlankPage()) {
                    // but blank pages need their header and footer contents
                    continue;
                }
            }
            // A new LayoutManager and AreaStack over the page's viewport and reference areas are
            // made for each region, so no layout state carries from one region to the next.
            LayoutManager lm = new LayoutManager();
            AreaStack stack;
            stack = new AreaStack(
                        page.getPageViewportArea(),
                        page.getPageReferenceArea(),
                        rg
                    );
            ExtendedList<BlockLevelNode> children;
            children = rg.getUnpositionedNormalBlocks();
            // The flow routing on rc is replaced for each region, so after the loop it holds the
            // routing of the last region laid out.
            rc.setCurrentFlowRouting(rg.getFlowRouting(rc));
            // With null pending lists and data_is_complete set to true, nothing is collected for a
            // later page.
            lm.layoutRegion(
                rc,
                stack,
                children,
                null,
                null,
                true
            );
            rg.applyBidi(rc);
            rg.performPostLayoutExpansionAndAlignment(rc);
            // report any overflow within the region
            reportOverflows(rg);
        }
    }
    private void reportOverflows(FORegion region) {
        IVisitor v;
        v = new OverflowReportingVisitor();
        region.accept(v);
    }
    private void layoutFootnotes(RenderingContext rc, LogicalPage page, FORegion region) {
        FootnoteReferenceArea fra;
        fra = region.getFootnoteReferenceArea();
        int height;
        height = region.getHeightOfFootnotes();
        // Footnotes sit at the bottom of the region: a region 20000 tall with 3000 of footnotes
        // puts the top edge at 17000.
        fra.allocation_offset_top_edge = region.allocation_block_progression_dimension - height;
        fra.allocation_block_progression_dimension =
            fra.content_block_progression_dimension = height;
    }
    /// <summary>
    /// Runs BreakAfterPromotionVisitor over every child. Then, only when the container is
    /// completely loaded, it clears break-after on the last child; empty input does nothing.
    /// </summary>
    private void promoteAnyBreakAftersOnLastChildren(ObjectWithAttributes container, ExtendedList<BlockLevelNode> children) {
        if(ExtendedList<BlockLevelNode>.empty(children)) {
            return;
        }
        BreakAfterPromotionVisitor baPromotion;
        baPromotion = new BreakAfterPromotionVisitor();
        children.accept(baPromotion);
        if(container != null && container.getCompletelyLoaded()) {
            BlockLevelNode child1;
            child1 = children.last();
            if(child1.GetHasProperty(Ids.BREAK_AFTER)) {
                child1.setPropertyToNull(Ids.BREAK_AFTER);
            }
        }
    }
}
}
