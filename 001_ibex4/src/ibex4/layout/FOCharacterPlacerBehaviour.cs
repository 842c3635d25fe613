/*
 * Decides, for an fo:character, whether the block's white-space treatment keeps that character
 * from starting a new line; the other questions keep the PlacerBehaviour defaults. The decision
 * reads the block's treatment first and, for the two ignore kinds, then reads the character's
 * suppress-at-line-break value.
 */
using ibex4.logical;
using System;

using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;


namespace ibex4.layout {
    /// <summary>
    /// Behaviour for FOCharacter
    /// </summary>
    class FOCharacterPlacerBehaviour : PlacerBehaviour {

        public override bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block,
                                                                InlineLevelNode word) {

            // Anything that is not an FOCharacter never blocks a new line here.
            if (!(word is FOCharacter)) {
                return false;
            }

            FOCharacter focharacter = (FOCharacter)word;

            eWhitespaceTreatment wstr = block.getWhitespaceTreatment();
            switch (wstr) {
                case eWhitespaceTreatment.preserve:
                    return false;

                case eWhitespaceTreatment.ignore_if_after_linefeed:      /* fall through i.e. ignore */
                case eWhitespaceTreatment.ignore: {

                        string special_char_tr = word.get(PropertyConstants.SUPPRESS_AT_LINE_BREAK).getSpecifiedWithUnits();
                        // With auto, only a lone space counts: a character holding just ' ' gives
                        // true, while 'a' or a two-letter character gives false.
                        if ("auto".Equals(special_char_tr)) {
                            if (focharacter.getLetterCount() == 1) {
                                Letter letter = focharacter.getLetters().first();
                                if (' ' == letter.code_point) {
                                    return true;
                                }
                            }
                            return false;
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
            // Any treatment other than preserve and the two ignore kinds blocks the new line.
            return true;
        }
    }
}
