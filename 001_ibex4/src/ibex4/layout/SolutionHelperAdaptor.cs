/*
 * Defines the default behaviour for adaptors that let the layout code split a block without
 * knowing its concrete type. Each adaptor wraps one block, which may be null, and subclasses
 * supply child access, creation of an empty object of the same class, attachment of children to
 * that new head and a class-specific Solution. The virtual hooks cover widows and orphans,
 * headers, footnotes, rowspans and floats. By default they do nothing or return a permissive
 * value, so a subclass overrides only the steps its block type needs.
 */
namespace ibex4.layout
{
    using ibex4.collections;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.logical;
    using ibex4.regions;
    using ibex4.renderer;
    using ibex4.utils;
    using System;

    internal abstract class SolutionHelperAdaptor
    {
        /// <summary>
        /// The wrapped block, returned unchanged by getBlock; it may be null, and the border helper
        /// below allows for that.
        /// </summary>
        private ObjectWithAttributes _block;

        public abstract int getChildElementsSize();
        public abstract ObjectWithAttributes getChildElementAt(int index);
        public abstract bool empty();
        /// <summary>
        /// Must return a new, empty object of the wrapped block's class; the split code then fills
        /// it through addChildElementToHeadElement.
        /// </summary>
        public abstract BlockLevelNode createObjectOfSameClass(RenderingContext rc);
        public abstract void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child);
        public abstract Solution getClassSpecificSolution();

        public SolutionHelperAdaptor(ObjectWithAttributes b)
        {
            this._block = b;
        }

        public virtual void replace(ObjectWithAttributes existing, ObjectWithAttributes newie)
        {
        }

        /// <summary>
        /// Delegates to the wrapped block when there is one; with no block the retained border
        /// counts as 0 height.
        /// </summary>
        public virtual int getHeightOfRetainedBottomBorderUncollapsed()
        {
            if (this._block != null)
            {
                return this._block.getHeightOfRetainedBottomBorderUncollapsed();
            }
            return 0;
        }

        /// <summary>
        /// Default false; an override returning true asks the caller to update its list of
        /// unpositioned blocks.
        /// </summary>
        public virtual bool updateUnpositionedBlockList()
        {
            return false;
        }

        public virtual bool getRemainingLinesAreNotEnoughForWidows(int accepted)
        {
            return false;
        }

        public virtual void preprocess()
        {
        }

        public virtual bool getWidowsOrphansPreventSplit(bool clipping)
        {
            return false;
        }

        public ObjectWithAttributes getBlock()
        {
            return this._block;
        }

        public virtual bool childObjectsReplaceCurrentHeaderAndFooter()
        {
            return false;
        }

        public virtual bool getTypeCannotBeSplit(ObjectWithAttributes obj)
        {
            return false;
        }

        public virtual void populateWidowOrphanValues(GetAreaContext childContext)
        {
        }

        public virtual void moveFootnotes(BlockLevelNode head)
        {
        }

        /// <summary>
        /// Default true: headers are treated as fixed unless a subclass says otherwise.
        /// </summary>
        public virtual bool getHeadersAreFixed()
        {
            return true;
        }

        public virtual bool getAlwaysUseSplitCode()
        {
            return false;
        }

        public virtual void postSplitProcessing(RenderingContext rc, AreaStack stack, FORegion region, BlockLevelNode head, bool didSplitLastRow, int current_column_number)
        {
        }

        /// <summary>
        /// Default true, so every child counts as splittable unless a subclass objects.
        /// </summary>
        public virtual bool getAllElementsCanBeSplit(RenderingContext rc, GetAreaContext context)
        {
            return true;
        }

        public virtual Solution getClassSpecificSolutionForChild(BlockLevelNode child)
        {
            return null;
        }

        /// <summary>
        /// Throws NotSupportedException unless overridden, so callers may use this and first only
        /// with adaptors that support sequential child removal.
        /// </summary>
        public virtual ObjectWithAttributes remove_first()
        {
            throw new NotSupportedException();
        }

        public virtual ObjectWithAttributes first()
        {
            throw new NotSupportedException();
        }

        public virtual int getPendingRowspanForCellsWhichHaveKeepTogether(RenderingContext rc, ObjectWithAttributes row, int mps)
        {
            return 0;
        }

        /// <summary>
        /// Default true: the caller attempts a row split whatever the accepted-block and
        /// keep-with-next counts are.
        /// </summary>
        public virtual bool shouldTryAndSplitRow(RenderingContext rc, int acceptedBlocks, int blocksWithKeepWithNext, int availableExcludingHeader, GetAreaContext context)
        {
            return true;
        }

        public virtual bool getLayoutIsVertical()
        {
            return true;
        }

        /// <summary>
        /// Acts only when the split-off head is a reference area; for any other head the floats are
        /// left as they are.
        /// </summary>
        public virtual void postSplitFloatRemoval(RenderingContext rc, AreaStack stack, FORegion region, BlockLevelNode head)
        {
            if (head is AReferenceArea)
            {
                head.removeFloatsForBlocksSplitOff();
            }
        }
    }
}
