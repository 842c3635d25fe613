/*
 * Steps through the successive matches of a regex in a string. The first match is found in the
 * constructor, and each next() moves to the following one. Callers loop while more() is true,
 * reading getValue() before calling next().
 */
using System.Text.RegularExpressions;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;

namespace ibex4.regularex
{
    using System.Text.RegularExpressions;

    internal	class	RegexMatchIterator
    {
        private Regex _impl;
        private Match _match;

        public RegexMatchIterator(Regex impl, string str)
        {
            this._impl = impl;
            this._match = this._impl.Match(str);
        }

        public bool more()
        {
            // False once the current match failed, which is how the end of the matches is
            // signalled.
            return (null != this._match) && this._match.Success;
        }
        
        public string getValue()
        {
            if (null == this._match)
            {
                return null;
            }
            return this._match.Value;
        }
        
        /// <summary>
        /// default_value is used only when no Match object is held. A failed match still returns
        /// its own Value.
        /// </summary>
        public string getValue(string default_value)
        {
            if (null == this._match)
            {
                return default_value;
            }
            return this._match.Value;
        }


        public void next()
        {
            if (null != this._match)
            {
                this._match = this._match.NextMatch();
            }
        }
    }
}
