/*
 * Serializable exception type that carries a message and derives from IbexException.
 */
using System;

namespace ibex4.exceptions {
    [Serializable]
    public class UpgradeRequiredException : IbexException {
        public UpgradeRequiredException(string msg) : base(msg) {
        }
    }
}
