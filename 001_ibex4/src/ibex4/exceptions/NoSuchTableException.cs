/*
 * Stores a table name, using the parameterless base constructor, and returns it through
 * getTableName.
 */
using System;

namespace ibex4.exceptions {
    [Serializable]
    class NoSuchTableException: IbexException {
        private string _tableName;
        public NoSuchTableException(string tname) {
            _tableName = tname;
        }
        public string getTableName() {
            return _tableName;
        }
    }


}
