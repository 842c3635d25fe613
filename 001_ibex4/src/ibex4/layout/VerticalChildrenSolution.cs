using ibex4.logical;
using ibex4.collections;
using ibex4.formatters;
using ibex4.formattingobjects;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.layout
{
        /// <summary>
        ///  A VerticalChildrenSolution 
        /// </summary>
        internal abstract class VerticalChildrenSolution : Solution
    {
        public VerticalChildrenSolution(ObjectWithAttributes splitee)
            : base(splitee)
        {
        }

        /// <summary>
        /// This method checks whether it is known that the generating block
        /// has all its children, and if they are all accepted, and whether the parent
        /// says that all the proposals for its children have been accepted;
        /// in that case this will also be marked as 'accepted'.
        /// This means that solutions which are larger versions of what is now in the
        /// block cannot be worth ( = cannot increase the space) the metric of
        /// ( or the extra space needed for the solution).
        /// 
        /// NOTICE:
        /// 1. Because a NormalFlowReferenceArea corresponds to the start of the flow,
        /// but the whole flow may still not fit, I should not think that just because
        /// all children were offered the whole width means that the parent flow can take it.
        /// So only if there is no overflow and TERMINATION is UNDEFINED then should we accept the whole element (BLOCK or whole flow). 
        /// 
        /// We only make parent solutions in cases where it is known that the parent
        /// will be accepted if all the children are canonical, and all know that
        /// (all are "fully_accepted_blocks_collection")
        /// 
        /// If not, we just give up, because we don't know what the right proposal size for the parent would be.
        /// </summary>
        public override void consolidate(Solution parent_solution, FormattingResult result_of_layout)
        {
            // An element already accepted whole has nothing left to merge.
            if (this.accept_entire_element)
            {
                return;
            }

            // -1 means the child count is unknown. It never equals a collection size, so such a
            // block is never promoted by count.
            int count_of_children = -1;

            ObjectWithAttributes block = getBlockBeingSplit();

            bool ok_to_accept_entire_element = true;
            if (block != null)
            {
                if (block is NormalFlowReferenceArea) {
                    // if there is an overflow, then BPD is too small, so do not optimize
                    // if result_of_layout is null, then maybe this is a special situation e.g. retrying with allow_overflow_of_children
                    if (result_of_layout != null && (result_of_layout.overflow || (int)result_of_layout.terminating_break_type != 0)) {
                        ok_to_accept_entire_element = false;
                    }
                }
                if (block is BlockLevelNode && block is IHasVerticalChildren)
                {
                    var has_child_list = (IHasVerticalChildren) block;
                    count_of_children = has_child_list.getCountOfVerticalChildren();
                }
            }

            // A leaf is promoted only when every vertical child is in its accepted list.
            if (this.getSubSolutionCount() == 0)
            {
                if(ExtendedList<object>.size(fully_accepted_blocks_collection) == count_of_children)
                {
                    if (ok_to_accept_entire_element)
                    {
                        accept_entire_element = true;
                    }
                }
            }
            else
            {
                // first optimize all children which are blocks
                foreach (Solution sub_solution in this.getSubSolutions())
                {
                    // Children consolidate first, so their accept_entire_element flags are settled
                    // before they are checked below.
                    sub_solution.consolidate(this, result_of_layout);
                }

                // now see whether all sub solutions are accepted and then accept me
                bool all_accepted = true;
                foreach (Solution sub_solution in this.getSubSolutions())
                {
                    if (!sub_solution.accept_entire_element)
                    {
                        all_accepted = false;
                        break;
                    }
                }
                if (all_accepted)
                {
                    if (block != null)
                    {
                        // The sub-solutions must account for exactly one more child. For example,
                        // 4 children with 3 accepted plus one sub-solution accepted whole gives 4.
                        if (ExtendedList<object>.size(fully_accepted_blocks_collection) + 1 == count_of_children)
                        {
                            // if no overflow then accept, else do not
                            if (ok_to_accept_entire_element)
                            {
                                accept_entire_element = true;
                            }

                        }
                    }
                }
            }

            if (accept_entire_element)
            {
                // The sub-solutions are dropped because accept() then visits the block itself.
                this.clearSubSolutions();
            }
            else
            {
                //// otherwise see if the parent has decided it is safe to accept part of this solution
                //// and then see if the first or last sub solution is accepted

                int sub_solution_count = this.getSubSolutionCount();

                // Only the last sub-solution can be folded into the accepted list. For example,
                // with 3 children, 2 accepted and the last sub-solution accepted whole, the count
                // reaches 3 and the element is accepted whole.
                if (sub_solution_count == 1)
                {
                    var only_sol = (Solution)this.m_subSolutions.getAt(0);
                    if (only_sol.accept_entire_element)
                    {
                        this.clearSubSolutions();

                        fully_accepted_blocks_collection.push_back(only_sol.getBlockBeingSplit());
                        if(ExtendedList<object>.size(fully_accepted_blocks_collection) == count_of_children)
                        {
                            if (ok_to_accept_entire_element)
                            {
                                accept_entire_element = true;
                            }
                        }
                        
                    }
                } else 
                if (sub_solution_count > 1)
                {
                    var last_sol = (Solution)this.m_subSolutions.last();
                    if (last_sol.accept_entire_element)
                    {
                        this.m_subSolutions.remove_last();

                        fully_accepted_blocks_collection.push_back(last_sol.getBlockBeingSplit());
                        if(ExtendedList<object>.size(fully_accepted_blocks_collection) == count_of_children)
                        {
                            if(ok_to_accept_entire_element)
                            {
                                accept_entire_element = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
