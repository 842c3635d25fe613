using ibex4.logical;
using ibex4.collections;
using ibex4.formatters;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.layout
{
        /// <summary>
        /// This is a generic solution for any kind of width adjustment and BLOCK decomposition,
        /// where the width adjustment has a specific metric (in the sub class).
        /// This might be column widths, start indents and end indents of list items and footnotes,
        /// or table cells with number of columns spanned > 1.
        /// </summary>
        internal abstract class HorizontalChildrenSolution : Solution
    {
        public HorizontalChildrenSolution(ObjectWithAttributes splitee)
            : base(splitee)
        {
        }

        /// <summary>
        /// This method checks whether it is known that the generating block
        /// has all its children, and if they are all accepted;
        /// in that case this will also be marked as 'accepted'.
        /// This means that solutions which are larger versions of what is now in the
        /// block cannot be worth ( = cannot increase the space) the metric of
        /// ( or the extra space needed for the solution).
        /// </summary>
        public override void consolidate(Solution parent_solution, FormattingResult result_of_layout)
        {
            // An accepted solution is final, so its children are not consolidated again.
            if (this.accept_entire_element)
            {
                return;
            }

            // Stays -1 when the split block is not a BlockLevelNode with children. No list size
            // equals -1, so such a solution is never accepted below.
            int count_of_children = -1;

            var block = this.getBlockBeingSplit();
            if (block != null)
            {
                var block_node = block as BlockLevelNode;
                if (block_node != null)
                {
                    var has_child_list = block_node as IHasChildren;
                    if (has_child_list != null)
                    {
                        count_of_children = has_child_list.getCountOfChildren();
                    }
                }
            }

            // Returning here means a solution with no sub-solutions is never accepted, even for a
            // block with zero children.
            if (this.getSubSolutionCount() == 0)
            {
                return;
            }
            // first optimize all children which are blocks
            foreach (Solution sub_solution in getSubSolutions())
            {
                // Children are consolidated first so that their accept flags are up to date for
                // the check below.
                sub_solution.consolidate(this, result_of_layout);
            }

            // now see whether all sub solutions are accepted and then accept me
            bool all_accepted = true;
            foreach (Solution sub_solution in getSubSolutions())
            {
                if (!sub_solution.accept_entire_element)
                {
                    all_accepted = false;
                    break;
                }
            }

            if (all_accepted)
            {
                // Every child needs its own accepted sub-solution. For example, 3 accepted
                // sub-solutions for a 4-child block leave this solution unaccepted.
                if (ExtendedList<object>.size(this.m_subSolutions) == count_of_children)
                {
                    accept_entire_element = true;
                }
            }
        }
    }
}
