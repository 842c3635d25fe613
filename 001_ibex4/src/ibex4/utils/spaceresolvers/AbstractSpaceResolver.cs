/*
 * Three protected object lists, named for a general pool, maximum precedence and highest optimum,
 * are created empty for derived resolvers; this class has no other logic.
 */
using ibex4.formattingobjects;

namespace ibex4.utils.spaceresolvers
{
    /// <summary>
    /// This resolves conditionality only
    /// </summary>
    internal class AbstractSpaceResolver
    {

        public AbstractSpaceResolver()
        {
        }

        protected ExtendedList<object> _pool = new ExtendedList<object>();
        
        protected ExtendedList<object> _poolWithMaxPrecedence = new ExtendedList<object>();

        protected ExtendedList<object> _poolWithHighestOptimum = new ExtendedList<object>();
    }
}
