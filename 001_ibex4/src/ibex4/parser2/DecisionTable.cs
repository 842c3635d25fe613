/*
 * Stores parse decisions in an integer grid indexed by two eOperatorClassification values,
 * converting eDecision to and from int on each access; DecisionTable builds the grid and presets
 * it to undefined.
 */
using ibex4.exceptions;
using ibex4.properties;
using ibex4.logical;
using ibex4.utils.helpers;
using ibex4.utils;
using ibex4.parser2;
using ibex4.logging;
using ibex4.constants;

namespace ibex4.parser2 {
    internal abstract class DecisionTableBase {
        /// <summary>
        /// Replaces the grid with a fresh zero-filled array, so any decisions set earlier are lost;
        /// call it before set.
        /// </summary>
        protected void resize(int dim1, int dim2) {
            _values = new int[dim1, dim2];
        }

        #region void set(int dim1, int dim2, eDecision value)

        public void set(int dim1, int dim2, eDecision value) {
            _values[dim1, dim2] = (int)value;
        }
		#endregion

        #region void set(eOperatorClassification dim1, eOperatorClassification dim2, eDecision value)

        /// <summary>
        /// Enum values are cast straight to indices, so a classification at or past the grid size
        /// throws IndexOutOfRangeException.
        /// </summary>
        public void set(eOperatorClassification dim1, eOperatorClassification dim2, eDecision value) {
            _values[(int)dim1, (int)dim2] = (int)value;
        }
		#endregion

        #region eDecision get(eOperatorClassification dim1, eOperatorClassification dim2)

        public eDecision get(eOperatorClassification dim1, eOperatorClassification dim2) {
            return (eDecision)_values[(int)dim1, (int)dim2];
        }
		#endregion

		protected int[,] _values = new int[8, 8];

    } // DecisionTableBase

    /// <summary>
    /// operatorclassification, operatorclassification decision(operator stack, operand stack, inputs)
    /// used by ShiftReduceParser to determine what to do depending on normalized or classified last
    /// operator, and classified current operator
    /// </summary>
    internal class DecisionTable : DecisionTableBase {

        #region constructor DecisionTable()

        /// <summary>
        /// With cnt = 8 the grid is 9 by 9, and the loops preset rows and columns 0–7 to undefined;
        /// row and column 8 keep the array default of 0.
        /// </summary>
        public DecisionTable() {
            int cnt = 8;
            resize(cnt + 1, cnt + 1);
			for (int i = 0; i < cnt; i++) {
                for (int j = 0; j < cnt; j++) {
                    set(i, j, eDecision.undefined);
                }
            }
        }
        #endregion

    }
}
