/*
 * Exception type whose constructors forward a message, a wrapped exception, or nothing at all to
 * IbexException.
 */
using System;

namespace ibex4.exceptions {
    [Serializable]
    class IbexSvgException: IbexException {
        public IbexSvgException(string s):
            base(s) {

        }

        public IbexSvgException(string s, Exception ex) : base(ex)
        {

        }

        public IbexSvgException():
            base() {

        }
    }
}
