using System;
using System.Linq;
using ibex4.formattingobjects;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.regions
{
    /// <summary>
    /// Sub-region that holds the footnote bodies laid out at the foot of a page.
    /// </summary>
    class FootnoteReferenceArea : SubRegion
    {
        public FootnoteReferenceArea(RenderingContext rc) : base(rc)
        {
        }

        /**
         * Mark as "rendered" all footnotes (in pendingFootnotesGoHere) and rendered all footnotes on the page which have been retained
         * (because their anchor ids exist in footnoteIdsOnPage) and make them itemable in the next round.
         */
        public void retainOnlyFootnotesForTheseAnchorIds(ExtendedList<FOFootnoteBody> pendingFootnotesGoHere, ExtendedList<int> footnoteIdsOnPage)
        {
            // we can just always insert them here and not search for a Footnote Body
            // at render time: no need to duplicate sea.h here, same class.

            NormalFlowReferenceArea columns = null;
            // Only the first NormalFlowReferenceArea of the first SpanReferenceArea is examined.
            // columns stays null if there is none.
            foreach (SpanReferenceArea sra in this)
            {
                foreach (NormalFlowReferenceArea nfra in sra)
                {
                    columns = nfra;
                    break; // SRA 0
                }
                break; // SRA zero
            }

            if (pendingFootnotesGoHere != null)
            {
                foreach (FOFootnoteBody node in pendingFootnotesGoHere)
                {
                    // Pending footnotes whose number is on this page are marked as having their
                    // anchor rendered. Those already marked stay marked.
                    if (node.containingFootnote.getAnchorHasBeenRendered() == false)
                    {
                        if (footnoteIdsOnPage.Contains(node.containingFootnote.getFootnoteNumber()))
                        {
                            node.containingFootnote.setAnchorHasBeenRendered(true);
                        }
                    }
                }
            }

            // NOW DO THE FOOTNOTES FROM WHERE THE ANCHOR IS
            if (columns == null)
            {
                // The pending footnotes above are marked even when there is no column to prune.
                return;
            }
            if (columns.empty())
                return;
            int index = 0;
            // index advances only when a child is kept, because remove_at shifts later children
            // down. For [A, B, C] with B removed, C moves to index 1 and is checked next.
            while (index < columns.size())
            {
                ObjectWithAttributes child = (ObjectWithAttributes)columns.getAt(index);
                if (child is FOFootnoteBody)
                {
                    FOFootnoteBody fn = (FOFootnoteBody)child;
                    // footnoteIdsOnPage must not be null whenever footnote bodies or pending
                    // footnotes are present.
                    if (footnoteIdsOnPage.Contains(fn.containingFootnote.getFootnoteNumber()))
                    {
                        fn.containingFootnote.setAnchorHasBeenRendered(true);
                    }

                    if (fn.containingFootnote.getAnchorHasBeenRendered())
                    {
                        ++index;
                    }
                    else
                    {
                        columns.remove_at(index);
                    }
                }
                else
                {
                    // Children that are not footnote bodies, such as a separator, are always kept.
                    ++index;
                }
            }
        }

        /// <summary>
        /// Keeps the first best.footnote_count unpositioned footnotes on this page and appends the
        /// rest to overflowFootnotes. A null best or an empty list leaves everything unchanged.
        /// </summary>
        public void retainOnlyFootnotesInSolution(RenderingContext rc, FORegion region, Solution best,
            ExtendedList<int> anchors_in_region,
            ExtendedList<FOFootnoteBody> overflowFootnotes)
            // called by 1Col1Page
        {
            // We can just always insert them here and not search for a Footnote Body at render time: no need to duplicate sea.h here,
            // it's the same class.
            ExtendedList<FOFootnoteBody> list = region.getUnpositionedFootnoteBlocks();
            if (list == null || list.empty())
                return;
            if (best == null)
                return;

            // tail holds the footnotes past the retained count. With 5 footnotes and a count of 2,
            // tail holds 3 and the list is cut to 2.
            ExtendedList<FOFootnoteBody> tail = list.tail(best.footnote_count);
            if (!tail.empty())
            {
                // keep a record of unused footnotes so that they can be reserved for output onto the next page.
                foreach (FOFootnoteBody node in tail)
                {
                    // Overflow is appended to, never cleared, so it must not be null when tail is
                    // non-empty.
                    overflowFootnotes.push_back(node);
                }
                
                // this ensures that all instances of the footnote have a continuation anchor - the on BEFORE this is defunct
                // as when split it is self-maintained - but when they become separate the anchors must be forced to drawe
                // on a future page, but at the position where they appear in the flow of the document
                foreach (FOFootnoteBody node in tail)
                {
                    // An overflowed footnote whose anchor lies in this region counts as anchored,
                    // even though its body moves to a later page.
                    if (anchors_in_region.contains(node.containingFootnote.getFootnoteNumber()))
                    {
                        node.containingFootnote.setAnchorHasBeenRendered(true);
                    }
                }
            }
            // Truncation must come after tail is taken; otherwise the overflowed footnotes would
            // be lost.
            list.truncate(best.footnote_count);

            FootnoteReferenceArea footnotesFRA = region.getFootnoteReferenceArea();

            if (best.footnote_count == 0)
            {
                // With no footnotes kept, the whole area is emptied, including any separator.
                footnotesFRA.clear(); // remove any dummy boxes or i.n.c. skips
            }
            else
            {
                SpanReferenceArea footnotesSRA = footnotesFRA.getSRA_first();
                if (footnotesSRA != null)
                {
                    NormalFlowReferenceArea children = footnotesSRA.getNFRA_first();
                    if (children != null)
                    {
                        if (!children.empty())
                        {
                            // update the datastructure to reflect the number of footnotes we have on the page
                            int content_footnote_count = children.getCountOfLeadingElementsWhichAreNotFootnotes();
                            // The leading non-footnote children are kept ahead of the retained
                            // bodies. A separator plus 4 bodies with a count of 2 truncates to 3
                            // children.
                            children.truncate(best.footnote_count + content_footnote_count);
                            // The height is measured again after truncation so it matches what
                            // remains.
                            int height = children.recalculateOwnBlockProgressionDimension(rc);
                            // Record the true height of the footnote flow for use in diagnostics:
                            region.setHeightOfFootnotes(height);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the Solution overload but takes the count directly and returns the retained
        /// list. An empty list still clears the area, and a null list is returned as is.
        /// </summary>
        public ExtendedList<FOFootnoteBody> retainOnlyFootnotesInSolution(RenderingContext rc, FORegion region, int number_footnotes_to_retain,
            ExtendedList<int> anchors_in_region, ExtendedList<FOFootnoteBody> overflowFootnotes)
            // called by 1Col1Page
        {
            // We can just always insert them here and not search for a Footnote Body at render time: no need to duplicate sea.h here,
            // it's the same class.
            ExtendedList<FOFootnoteBody> list = region.getUnpositionedFootnoteBlocks();
            if (list == null || list.empty())
            {
                region.getFootnoteReferenceArea().clear(); // the separator laid out while measuring
                return list;
            }

            ExtendedList<FOFootnoteBody> tail = list.tail(number_footnotes_to_retain);
            if (!tail.empty())
            {
                // keep a record of unused footnotes so that they can be reserved for output onto the next page.
                foreach (FOFootnoteBody node in tail)
                {
                    overflowFootnotes.push_back(node);
                }

                // this ensures that all instances of the footnote in overflow have a cross ref - the one on BEFORE is defunct as when split it
                // is self-maintained - but when they become separate the cross refs must be forced to other pages.
                foreach (FOFootnoteBody node in tail)
                {
                    if (anchors_in_region.contains(node.containingFootnote.getFootnoteNumber()))
                    {
                        if (node.containingFootnote != null) node.containingFootnote.setAnchorHasBeenRendered(true);
                    }
                }
            }
            list.truncate(number_footnotes_to_retain);

            FootnoteReferenceArea footnotesFRA = region.getFootnoteReferenceArea();

            if (number_footnotes_to_retain == 0)
            {
                footnotesFRA.clear(); // remove any dummy boxes or i.n.c. skips
            }
            else
            {
                SpanReferenceArea footnotesSRA = footnotesFRA.getSRA_first();
                if (footnotesSRA != null)
                {
                    NormalFlowReferenceArea children = footnotesSRA.getNFRA_first();
                    if (children != null)
                    {
                        if (!children.empty())
                        {
                            // update the datastructure to reflect the number of footnotes we have on the page
                            int content_footnote_count = children.getCountOfLeadingElementsWhichAreNotFootnotes();
                            children.truncate(number_footnotes_to_retain + content_footnote_count);
                            int height = children.recalculateOwnBlockProgressionDimension(rc);
                            // Record the true height of the footnote flow for use in diagnostics:
                            region.setHeightOfFootnotes(height);
                        }
                    }
                }
            }
            return list;
        }
    }
}
