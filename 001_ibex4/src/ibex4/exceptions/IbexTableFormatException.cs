/*
 * Exception subtype that passes its single message string straight to IbexException.
 */
using System;

namespace ibex4.exceptions
{
    [Serializable]
    class IbexTableFormatException: IbexException
    {
        public IbexTableFormatException(string s):
            base(s) {

        }
    }
}
