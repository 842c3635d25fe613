using ibex4.constants;
using ibex4.formattingobjects.inline;
using ibex4.properties;
using ibex4.properties.generated;
using System;
using SpacePrecedenceProperty = ibex4.properties.generated.SpacePrecedenceProperty;

namespace ibex4.utils.spaceresolvers {
    internal class InlineSpaceResolver2 : AbstractSpaceResolver {
        // Resolves the space between the previous inline node and the current one,
        // taking the space precedence of both into account.
        public SpaceSpecifier resolve(InlineLevelNode prev, InlineLevelNode word, bool atStartOfLine) {
            // Early returns hand back this specifier with its range left as constructed.
            SpaceSpecifier sp = new SpaceSpecifier();

            // if there is no word to handle space properties, it's easy
            if (word == null) {
                return sp;
            }

            // if space start is false, no space, end of story
            if (atStartOfLine) {
                // At the start of a line, a false retain flag drops all space before precedence is
                // even read.
                if (!word.inline_retain_space_start) {
                    // default value is mapped to true from the ctor of InlineLevelNode
                    return sp;
                }
            }

            // r belongs to sp, so setting r changes what the returned specifier holds.
            RangeSpecifier r = sp.getRange();

            bool also = false;
            int base_space = 0;

            // set the left space precedence on the word
            if (!word.GetHasProperty(ePropName.SpacePrecedenceLeft)) {
                // These assignments write to the nodes themselves, so resolve changes word and
                // prev as well as returning a result.
                word.inline_precedence_left = 0;
                word.inline_precedence_left_is_forced = false;
            }
            else {
                // here, use the corrected access mechanism to see the real (not returned by default) value
                // for the space-precedence-left field.
                Property rows_property = word.@get(ePropName.SpacePrecedenceLeft);
                // The specified text is read so "force" can be detected, and the comparison is
                // exact and case-sensitive. Any other value is read as an integer.
                SpacePrecedenceProperty specific_rows_property = (SpacePrecedenceProperty)rows_property.@get(eTreeNode.SpaceProperty);
                string val = specific_rows_property.getSpecifiedWithUnits();
                if ("force".Equals(val)) {
                    word.inline_precedence_left_is_forced = true;
                }
                else {
                    word.inline_precedence_left_is_forced = false;
                    word.inline_precedence_left = specific_rows_property.getInteger(word);
                }
            }

            // set the right space precedence on the previous node
            if (prev != null) {
                if (!prev.GetHasProperty(ePropName.SpacePrecedenceRight)) {
                    prev.textarea_precedence_right = 0;
                    prev.textarea_precedence_right_is_forced = false;
                }
                else {
                    // here, use the corrected access mechanism to see the real (not returned by default) value
                    // for the space-precedence-right field.
                    Property rows_property = prev.@get(ePropName.SpacePrecedenceRight);
                    SpacePrecedenceProperty specific_rows_property = (SpacePrecedenceProperty)rows_property.@get(eTreeNode.SpaceProperty);
                    string val = specific_rows_property.getSpecifiedWithUnits();
                    if ("force".Equals(val)) {
                        prev.textarea_precedence_right_is_forced = true;
                    }
                    else {
                        prev.textarea_precedence_right_is_forced = false;
                        prev.textarea_precedence_right = specific_rows_property.getInteger(prev);
                    }
                }
            }

            // this is used below to support the "force" precedence
            if (word.inline_precedence_left_is_forced) {
                // Forced sides add up: a forced start of 3000 and a forced end of 2000 give 5000.
                also = true;
                base_space += word.inline_raw_space_start;
            }

            // case out the "force" of space precedence on the right of the block
            if (prev != null && prev.textarea_precedence_right_is_forced) {
                also = true;
                base_space += prev.inline_raw_space_end;
            }

            // if there was a force, that's it, we're done here, because we got
            // the range that we wanted.  otherwise, since we got no range
            // yet, we need to compare the precedence and we can calculate
            // ending and starting space, but we do not know which to use yet.
            if (also) {
                r.set(base_space);
                return sp;
            }
            else {
                // Any exception thrown during the comparison returns the specifier with its range
                // unset.
                try {

                    int precedence_word = 0;
                    int precedence_prev = 0;

                    // This tests to see if the precedence is default;
                    // if precedence is default, check the space in the normal way.
                    precedence_word = word.inline_precedence_left;
                    if (prev != null) {
                        precedence_prev = prev.textarea_precedence_right;
                    }

                    // When both precedences are 0, control falls through to the greater-of-two
                    // rule below.
                    if (precedence_word != 0 || precedence_prev != 0) {
                        // easy case:  equal precedence means use the space we have.
                        if (precedence_word == precedence_prev) {
                            // Equal nonzero precedences mean prev is set, because a null prev
                            // leaves precedence_prev at 0.
                            r.set(Math.Max(word.inline_raw_space_start, prev.inline_raw_space_end));
                            return sp;
                        }

                        // okay, now we know that one precedence is higher
                        // over the other.
                        else if (precedence_word > precedence_prev) {
                            // The higher precedence wins outright: with word 2 and prev 1, only
                            // the word's start space is used.
                            r.set(word.inline_raw_space_start);
                            return sp;
                        }
                        else {
                            // precedence_prev > precedence_word
                            if (prev != null) {
                                // With prev null, precedence_prev is 0, so this branch only runs
                                // for a negative word precedence, and it leaves the range unset.
                                r.set(prev.inline_raw_space_end);
                            }

                            return sp;
                        }
                    }
                }
                catch (Exception) {
                    // insufficient information regarding precedence, all fallthru...
                    return sp;
                }

            }

            // space-end spec of previous token vs space-start spec
            // of new token; take the greater of the two (see XSL 7.17.4
            // Space Resolution Rules ).
            if (prev == null) {
                // With no previous node, only the word's start space counts.
                r.set(word.inline_raw_space_start);
            }
            else {
                // The greater of the two spaces is used: end 2000 and start 3000 give 3000.
                r.set(Math.Max(word.inline_raw_space_start, prev.inline_raw_space_end));
            }
            return sp;
        }
    }
}
