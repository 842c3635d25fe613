/*
 * Resolves the vertical space between consecutive block-level nodes, collapsing one block's
 * space-after with the next block's space-before by forced flag, precedence and optimum. A parent
 * creates a Spacing for its children with spawnChild. It then calls update for each child in
 * order, so the previous child's space-after meets the current child's space-before. After the
 * last child, absorbSpaceAfterFromLastChild folds that child's space-after into the parent's.
 * Space at the top of a reference area can be discarded, and the suppressed-chain flags carry that
 * discard down through nested first children.
 */
namespace ibex4.layout
{
    using ibex4.formattingobjects;
    using ibex4.logical;
    using ibex4.renderer;
    using ibex4.utils;
    using System;

    internal class Spacing : ICloneable
    {
        private bool parentOfCurrentBlockIsAReferenceArea;
        private bool currentBlockIsFirstChildOfItsParent;
        private int resolvedSpace;
        public int requestedSpaceAfter = 0;
        public int requestedSpaceAfterPrecedence = 0;
        public bool requestedSpaceAfterForced = false;
        public bool requestedSpaceAfterRetain = false;
        public bool requestedSpacePropertiesWereSpecified = false;
        /// <summary>
        /// Space already resolved above the parent, subtracted from a first child's space-before so
        /// the two are not counted twice.
        /// </summary>
        public int spaceBeforeParent = 0;
        /// <summary>
        /// Set when a discarded space-before at the top of a reference area should also be
        /// discarded for the following nested first child.
        /// </summary>
        public bool nextChildWillBeInSuppressedChain = false;
        public bool inSuppressedChain = false;

        public Spacing(bool parent_is_ref_area)
        {
            this.parentOfCurrentBlockIsAReferenceArea = parent_is_ref_area;
            this.currentBlockIsFirstChildOfItsParent = true;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Compares the string values of the same property on both nodes; null on either side
        /// counts as no difference.
        /// </summary>
        private bool spanValuesAreDifferent(ibex4.formattingobjects.BlockOrInlineLevelNode prevBlock, ibex4.formattingobjects.BlockOrInlineLevelNode block)
        {
            bool flag = false;
            if ((prevBlock != null) && (block != null))
            {
                string str = prevBlock.get(0x8e).getString(prevBlock);
                string str2 = block.get(0x8e).getString(block);
                if (!str.Equals(str2))
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Two span areas differ only when one spans all columns and the other does not; null on
        /// either side gives false.
        /// </summary>
        private bool spanValuesAreDifferent(ibex4.regions.SpanReferenceArea prevBlock, ibex4.regions.SpanReferenceArea block)
        {
            bool flag = false;
            if ((prevBlock != null) && (block != null))
            {
                flag = prevBlock.getIsAllColumns() != block.getIsAllColumns();
            }
            return flag;
        }

        public int getResolvedSpace()
        {
            return this.resolvedSpace;
        }

        /// <summary>
        /// Collapses the pending space-after with the current block's space-before. Forced values
        /// are not collapsed: two forced values add, e.g. 10 and 5 give 15, and a single forced
        /// value wins outright.
        /// </summary>
        private void resolve(SpaceSpecifier spaceBefore)
        {
            if (this.requestedSpaceAfterForced && spaceBefore.getIsForced())
            {
                this.resolvedSpace = this.requestedSpaceAfter + spaceBefore.getRange().getOptimum();
            }
            else if (this.requestedSpaceAfterForced)
            {
                this.resolvedSpace = this.requestedSpaceAfter;
            }
            else if (spaceBefore.getIsForced())
            {
                this.resolvedSpace = spaceBefore.getRange().getOptimum();
            }
            else
            {
                // With neither value forced, the higher precedence wins outright.
                if (this.requestedSpaceAfterPrecedence > spaceBefore.getPrecedenceValue())
                {
                    this.resolvedSpace = this.requestedSpaceAfter;
                }
                else if (this.requestedSpaceAfterPrecedence < spaceBefore.getPrecedenceValue())
                {
                    this.resolvedSpace = spaceBefore.getRange().getOptimum();
                }
                else
                {
                    // With equal precedence the larger optimum is used, e.g. 6 after and 12 before
                    // resolve to 12.
                    int optimum = spaceBefore.getRange().getOptimum();
                    if (this.requestedSpacePropertiesWereSpecified && spaceBefore.space_attributes_exist)
                    {
                        this.resolvedSpace = Math.Max(this.requestedSpaceAfter, optimum);
                    }
                    else if (this.requestedSpacePropertiesWereSpecified)
                    {
                        this.resolvedSpace = this.requestedSpaceAfter;
                    }
                    else
                    {
                        this.resolvedSpace = optimum;
                    }
                    this.resolvedSpace = Math.Max(this.requestedSpaceAfter, optimum);
                    // A negative result is clamped to 0 unless the block is the first child of a
                    // reference area, where negative space is kept.
                    if (this.resolvedSpace < 0)
                    {
                        if (this.currentBlockIsFirstChildOfItsParent && this.parentOfCurrentBlockIsAReferenceArea)
                        {
                        }
                        else
                        {
                            this.resolvedSpace = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the Spacing for block's children. Suppressed-chain state passes down only when
        /// this level's current block is a first child, and it is cleared here so later siblings do
        /// not inherit it.
        /// </summary>
        public Spacing spawnChild(BlockOrInlineLevelNode block)
        {
            Spacing spacing = new Spacing(block is ibex4.interfaces.AReferenceArea) {
                currentBlockIsFirstChildOfItsParent = true
            };
            if (this.currentBlockIsFirstChildOfItsParent)
            {
                spacing.inSuppressedChain = this.nextChildWillBeInSuppressedChain;
                spacing.nextChildWillBeInSuppressedChain = this.nextChildWillBeInSuppressedChain;
            }
            this.nextChildWillBeInSuppressedChain = false;
            // A block fenced at the top shields its children from the space above it, so they
            // start with no parent space to subtract.
            if ((block != null) && block.getIsFencedAtTop())
            {
                spacing.spaceBeforeParent = 0;
            }
            else
            {
                spacing.spaceBeforeParent = this.resolvedSpace;
            }
            return spacing;
        }

        /// <summary>
        /// Order matters: the space-before is resolved against the previous child's still-stored
        /// space-after before that value is replaced by the current block's.
        /// </summary>
        public void update(BlockOrInlineLevelNode prev, BlockOrInlineLevelNode current_block, bool current_is_first_child)
        {
            this.currentBlockIsFirstChildOfItsParent = current_is_first_child;
            this.updateSpaceBeforeCurrentBlock(prev, current_block);
            this.updateSpaceAfterCurrentBlock(current_block);
        }

        public void updateSpaceAfterCurrentBlock(BlockOrInlineLevelNode current_block)
        {
            SpaceSpecifier specifier = new SpaceSpecifier();
            specifier.populateFromSpaceAfter(current_block);
            // Space-after is retained unless the specifier says it is discarded at the top of a
            // reference area.
            this.requestedSpaceAfterRetain = !specifier.getDiscardAtTopOfReferenceArea();
            this.requestedSpaceAfter = specifier.getRange().getOptimum();
            this.requestedSpaceAfterPrecedence = specifier.getPrecedenceValue();
            this.requestedSpaceAfterForced = specifier.getIsForced();
            this.requestedSpacePropertiesWereSpecified = specifier.space_attributes_exist;
        }

        public void updateSpaceBeforeCurrentBlock(BlockOrInlineLevelNode prev, BlockOrInlineLevelNode current)
        {
            SpaceSpecifier specifier = new SpaceSpecifier();
            specifier.populateFromSpaceBefore(current);
            // With a previous sibling, the two spaces are collapsed.
            if (prev != null)
            {
                this.resolve(specifier);
            }
            else
            {
                // For a first child of a reference area, or one inside a suppressed chain, a
                // space-before that is discarded at the top of a reference area resolves to 0; an
                // FOFlow parent is looked through to the area above it.
                if (this.currentBlockIsFirstChildOfItsParent && (this.parentOfCurrentBlockIsAReferenceArea || this.inSuppressedChain))
                {
                    if (current != null)
                    {
                        ObjectWithAttributes parent = current.getParent();
                        if (parent != null)
                        {
                            if (parent is FOFlow)
                            {
                                parent = parent.getParent();
                            }
                            if (parent is ibex4.interfaces.AReferenceArea)
                            {
                                if (specifier.getDiscardAtTopOfReferenceArea())
                                {
                                    this.resolvedSpace = 0;
                                    // The next nested first child is told to discard its space
                                    // too.
                                    this.nextChildWillBeInSuppressedChain = true;
                                    return;
                                }
                                this.nextChildWillBeInSuppressedChain = false;
                                this.inSuppressedChain = false;
                            }
                            else if (this.inSuppressedChain)
                            {
                                if (specifier.getDiscardAtTopOfReferenceArea())
                                {
                                    this.resolvedSpace = 0;
                                    return;
                                }
                                this.nextChildWillBeInSuppressedChain = false;
                                this.inSuppressedChain = false;
                            }
                        }
                    }
                }
                // A first child only adds what exceeds the space already placed above its parent,
                // e.g. 12 requested under 8 gives 4.
                this.resolvedSpace = specifier.getRange().getOptimum() - this.spaceBeforeParent;
                if (this.resolvedSpace < 0)
                {
                    if (this.currentBlockIsFirstChildOfItsParent && this.parentOfCurrentBlockIsAReferenceArea)
                    {
                    }
                    else
                    {
                        this.resolvedSpace = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Folds the last child's space-after into this block's pending space-after. Two forced
        /// values add, and a forced child replaces an unforced parent. Otherwise higher precedence
        /// wins and equal precedence takes the larger; a forced parent with an unforced child keeps
        /// its own value.
        /// </summary>
        public void mergeSpaceAfterFromLastChild(Spacing spacing_child)
        {
            if (this.requestedSpaceAfterForced && spacing_child.requestedSpaceAfterForced)
            {
                this.requestedSpaceAfter += spacing_child.requestedSpaceAfter;
            }
            else if (!this.requestedSpaceAfterForced)
            {
                if (spacing_child.requestedSpaceAfterForced)
                {
                    this.requestedSpaceAfter = spacing_child.requestedSpaceAfter;
                    this.requestedSpaceAfterForced = true;
                }
                else if (this.requestedSpaceAfterPrecedence <= spacing_child.requestedSpaceAfterPrecedence)
                {
                    if (this.requestedSpaceAfterPrecedence < spacing_child.requestedSpaceAfterPrecedence)
                    {
                        this.requestedSpaceAfter = spacing_child.requestedSpaceAfter;
                        this.requestedSpaceAfterPrecedence = spacing_child.requestedSpaceAfterPrecedence;
                    }
                    else
                    {
                        this.requestedSpaceAfter = Math.Max(this.requestedSpaceAfter, spacing_child.requestedSpaceAfter);
                    }
                }
            }
        }

        /// <summary>
        /// block's own space_after is zeroed first. A positive child space-after then either stays
        /// inside a bottom-fenced block, set on its last child, or moves up to merge with this
        /// Spacing.
        /// </summary>
        public void absorbSpaceAfterFromLastChild(RenderingContext rc, Spacing spacing_child, BlockLevelNode block)
        {
            if (block != null)
            {
                block.space_after = 0;
            }
            if (spacing_child.requestedSpaceAfter > 0)
            {
                if ((block != null) && block.getIsFencedAtBottom())
                {
                    bool flag = true;
                    // A bottom-fenced reference area drops the child's space unless it is to be
                    // retained.
                    if ((block is ibex4.interfaces.AReferenceArea) && !spacing_child.requestedSpaceAfterRetain)
                    {
                        flag = false;
                    }
                    if (flag)
                    {
                        block.setSpaceAfterOnLastChild(rc, spacing_child.requestedSpaceAfter);
                    }
                    // Zeroed in both cases so the space is not applied a second time.
                    spacing_child.requestedSpaceAfter = 0;
                }
                else
                {
                    this.mergeSpaceAfterFromLastChild(spacing_child);
                }
            }
        }

        /// <summary>
        /// For two last children side by side, only the larger space-after is carried; on a tie the
        /// second child's is used.
        /// </summary>
        public void absorbSpaceAfterFromLastChild(RenderingContext rc, Spacing childSpacing1, Spacing childSpacing2, BlockLevelNode block1, BlockLevelNode block2)
        {
            if ((childSpacing1.requestedSpaceAfter > 0) || (childSpacing2.requestedSpaceAfter > 0))
            {
                Spacing spacing = null;
                BlockLevelNode node = null;
                if (childSpacing1.requestedSpaceAfter > childSpacing2.requestedSpaceAfter)
                {
                    spacing = childSpacing1;
                    node = block1;
                }
                else
                {
                    spacing = childSpacing2;
                    node = block2;
                }
                if ((node != null) && node.getIsFencedAtBottom())
                {
                    node.setSpaceAfterOnLastChild(rc, spacing.requestedSpaceAfter);
                    spacing.requestedSpaceAfter = 0;
                }
                else
                {
                    this.mergeSpaceAfterFromLastChild(spacing);
                }
            }
        }
    }
}
