/*
 * Models a list-block as a block whose children are list items and supplies its layout hooks.
 * Items are attached with add or addFirst, and each sets the item's parent to this block. The
 * layout engine asks the block for partial solutions and splits through SolutionHelper with a
 * list-block adaptor. It also recomputes the block's height from its items and runs post-layout
 * alignment down to each item. Visitors see the block before its items, and getWriter supplies the
 * PDF writer.
 */
using System;

using ibex4.constants;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.layout;
using ibex4.logical;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.logging;

namespace ibex4.formattingobjects
{
    /// <summary>
    /// <para>fo:list-block formatting object, which represents a list block...</para>
    /// </summary>
    internal class FOListBlock : BlockWithBlockLevelChildren
        ,  ICloneable, IPDFWritable,IVisitable, SupportsPartialSolutions
    {

        public FOListBlock(RenderingContext rc)
            :base(rc)
        {    
        }
        
        /// <summary>
        /// Adds nothing to the base clone beyond the cast to this type.
        /// </summary>
        public override Object Clone()
        {
                FOListBlock copy = (FOListBlock)base.Clone();
                return copy;
        }

        /// <summary>
        /// Appends at the end, so items added in document order keep that order; the parent link is
        /// set once the item is in the list.
        /// </summary>
        public void add(FOListItem item)
        {
            m_children.push_back(item);
            item.setParent(this);
        }

        private void addFirst(FOListItem item)
        {
            //these lists are added to backwards, so I MUST add all children to the FIRST
            //position!!!
            m_children.Insert(0, item);
            item.setParent(this);
        }

        /// <summary>
        /// If either inline dimension is zero or negative, both are reset to 5000 so layout can go
        /// on, and a warning is logged; a second warning names start-indent and width when
        /// start-indent is not smaller than width.
        /// </summary>
        private void checkDimensionsAreValid()
        {
            if ( (this.allocation_ipd <= 0) || (this.content_ipd <= 0) )
            {
                this.allocation_ipd = 5000;
                this.content_ipd = 5000;
                Logger.getLogger().warning("A list-block has width < 0 ");

                Property width = get(PropertyConstants.WIDTH);
                Property start_indent = get(PropertyConstants.START_INDENT);
                if (start_indent.getMps(this) >= width.getMps(this))
                    Logger.getLogger().warning("The " + PropertyConstants.START_INDENT
                                               + " '" + start_indent.getString(this) + "' should be less than the "
                                               + PropertyConstants.WIDTH + " '" + width.getString(this) + "'");
            }
        }

        public override string getDescriptionForErrorMessages()
        {
            return "list-block";
        }

        /// <summary>
        /// Returns true only if every item keeps with next within a page or column; an empty child
        /// list gives true.
        /// </summary>
        public bool allChildrenHaveKeepWithNext()
        {
            foreach (ObjectWithAttributes bn in m_children)
            {
                if (!bn.getHasKeepWithNextWithinPageOrColumn())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the whole child list rather than one child, so all items are reported as having
        /// to split for the list to split.
        /// </summary>
        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            return m_children;
        }

        /// <summary>
        /// Height is rebuilt from scratch as borders and padding plus, for each item, its space
        /// before, space after and allocated height. Example: borders and padding of 10 and two
        /// items, each with 2 before, 3 after and 100 tall, give 10 + 105 + 105 = 220.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            int new_bpd = this.getBordersAndPaddingBlockProgressionDimension();
            foreach (FOListItem item_subtree in m_children)
            {
                new_bpd += item_subtree.space_before;
                new_bpd += item_subtree.space_after;
                new_bpd += item_subtree.allocation_block_progression_dimension;
            }
            this.allocation_block_progression_dimension = new_bpd;
            //as opposed to the set (which I will not do), because the parent isn't
            //affected if we specify the height (only if we DON'T specify the height)
            this.setBlockProgressionDimensionIfSpecified(false);
        }


        public override IPDFWriter getWriter()
        {
            return new PDFFOListBlockWriter();
        }

        /// <summary>
        /// Relative positioning is applied to the block before its items are aligned; with no
        /// children, only the block itself is positioned.
        /// </summary>
        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
            applyAnyRelativePositioning();

            if (m_children != null)
            {
                foreach (FOListItem item in m_children)
                {
                    item.performPostLayoutExpansionAndAlignment(rc);
                }
            }
        }

        /// <summary>
        /// pop runs even when the visitor finishes early, which keeps push and pop balanced;
        /// children are skipped once visit reports the visitor finished.
        /// </summary>
        public override void accept(IVisitor visitor)
        {
            visitor.push(this);
            visitor.visit(this);
            if (!visitor.getFinished())
            {
                if (m_children != null)
                    m_children.accept(visitor);
            }
            visitor.pop();
        }

        /// <summary>
        /// Partial solutions and splits both go through SolutionHelper with an adaptor wrapping
        /// this block, so the same vertical-layout logic decides where the list can break.
        /// </summary>
        public override void getPartialSolutionsImpl(RenderingContext rc,
            AreaStack stack, Solution sol, ibex4.utils.GetAreaContext context, int current_column_number)
        {
            
            SolutionHelperAdaptor helper_adaptor = new SolutionHelperAdaptor_FOListBlock( this);
            SolutionHelper helper = new SolutionHelper();
            helper.createPartialSolutionsForVerticalLayout( rc, 
                stack, sol, context, helper_adaptor, current_column_number );
        }

        /// <seealso cref="FOBlockContainer.split"/>
        /// <seealso cref="FOListBlock.split"/>
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
        {
            SolutionHelperAdaptor helper_adaptor = new SolutionHelperAdaptor_FOListBlock( this);
            SolutionHelper helper = new SolutionHelper();
            return helper.splitForVerticalLayout( rc, 
                stack, region, best, helper_adaptor, regionUnpositionedBlocks, current_column_number );
            
        }


        /// <summary>
        /// Only list items and the two wrapper kinds are accepted as children; anything else is
        /// rejected.
        /// </summary>
        protected override bool getIsAValidChild( object possible )
        {
            if (possible is FOWrapper_Placeholder_BlockLevel)
            {
                return true;
            }

            if (possible is ibex4.formattingobjects.inline.FOWrapper)
            {
                return true;
            }

            if ( possible is FOListItem )
            {
                return true;
            }

            return false;
        }
    }
}
