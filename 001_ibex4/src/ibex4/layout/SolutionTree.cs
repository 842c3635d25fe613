/*
 * Holds a list of candidate layout solutions with the chosen one in best.
 */
namespace ibex4.layout
{
    using ibex4.collections;
    using ibex4.formattingobjects;

    internal class SolutionTree
    {
        public Solution best;
        public ExtendedList<Solution> solutions = new ExtendedList<Solution>();
    }
}
