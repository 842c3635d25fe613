/*
 * Wraps a caller-supplied message in an IbexException subtype with no extra state.
 */
using System;

namespace ibex4.exceptions
{
    [Serializable]
    class IbexEmptyPageCountExceededException: IbexException
    {
        public IbexEmptyPageCountExceededException(string s):
            base(s) {

        }
    }
}
