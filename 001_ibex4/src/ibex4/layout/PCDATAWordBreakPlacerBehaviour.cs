/*
 * Answers three whitespace questions for a word break: whether the end space of the line's last
 * item outweighs the new word, whether collapse removes a whitespace word, and whether the block's
 * white-space treatment keeps a whitespace word from starting a new line. Non-whitespace words get
 * false from both of the last two checks, and bidi control codes are never collapsed.
 */
using ibex4.logical;
using System;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout {
    /// <summary>
    /// Behaviour for PlaceWordBreak
    /// </summary>
    class PCDATAWordBreakPlacerBehaviour : PlacerBehaviour {


        public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine,
                                                               InlineLevelNode word) {

            if (currentLine==null || currentLine.empty()) {
                return false;
            }

                InlineLevelNode insideVerso = currentLine.last();
                if (insideVerso != null) {
                    // Compares the previous item's raw end space with this word's width: an end
                    // space of 500 against a 300-wide word gives true, while equal values give
                    // false.
                    if (insideVerso.inline_raw_space_end > word.allocation_ipd) {
                        return true;
                    }
                }
            return false;
        }

        public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word) {
            if (currentLine == null) {
                return false;
            }
            if (word is PCDATA_BidiControlCode || !word.getIsWhitespace()) {
                return false;
            }
                    
                FOBlock block=(FOBlock)currentLine.getParent();

                eWhitespaceCollapse whitespace_collapse = block.getWhitespaceCollapse();

                if (eWhitespaceCollapse.collapse != whitespace_collapse) {
                    return false;
                }

                if (currentLine.empty()) {
                    // A whitespace word at the start of a line is dropped unless the block
                    // preserves white-space.
                    if (block.getWhitespaceTreatment() == eWhitespaceTreatment.preserve) {
                        return false;
                    }
                    return true;
                }

                InlineLevelNode marker = null;
                // Walks back from the last item, skipping inline start and end markers, so the
                // nearest real item decides. A space before a closing marker still collapses the
                // new space, and a line holding only markers gives false.
                for (int markerIndex = currentLine.size() - 1; markerIndex >= 0; markerIndex--) {
                    marker = (InlineLevelNode)currentLine.getAt(markerIndex);
                    if (marker is InlineStartMarker || marker is InlineEndMarker) {
                        continue;
                    }
                    if (marker.getIsWhitespace()) {
                        return true;
                    }
                    return false;
                }
                return false;
            }

            public override bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block,
                                                                InlineLevelNode word) {
            if (!word.getIsWhitespace()) {
                return false; // an index range begin or end is no space
            }
            eWhitespaceTreatment wstr = block.getWhitespaceTreatment();
            switch (wstr) {
                case eWhitespaceTreatment.preserve:
                    return false;

                case eWhitespaceTreatment.ignore_if_after_linefeed:
                     /* fall through i.e. ignore */
                case eWhitespaceTreatment.ignore: {

                        string special_char_tr = word.get(PropertyConstants.SUPPRESS_AT_LINE_BREAK).getSpecifiedWithUnits();
                        // Unlike the fo:character rule, auto suppresses any whitespace word here,
                        // not only a single space.
                        if ("auto".Equals(special_char_tr)) {
                            return true;
                            }
                        if ("suppress".Equals(special_char_tr)) {
                            return true;
                            }
                        if ("retain".Equals(special_char_tr)) {
                            return false;
                            }
                        return false;
                    }
                }
            // Treatments other than preserve and the two ignore kinds block the new line.
            return true;
        }
    }
}
