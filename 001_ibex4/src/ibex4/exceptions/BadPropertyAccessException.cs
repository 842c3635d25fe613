/*
 * Signals access to a sub-property on a type that has none; Message is rebuilt from the stored
 * type on each read, ignoring the empty base text.
 */
using System;
using System.Text;

namespace ibex4.exceptions
{
    [Serializable]
    public class BadPropertyAccessException : IbexException
    {
        private Type _calledOn;//type to which access was applied where type has no subproperties

        public BadPropertyAccessException(Type calledOn) :
            base("")
        {
            _calledOn = calledOn;
        }

        public override string Message { 
            get
            {
                StringBuilder a = new StringBuilder();
                a.Append("attempted to access sub-property of non-compound type ");
                // With a null type the text ends after the word "type", with no name.
                if (_calledOn != null)
                {
                    a.Append("\"").Append(_calledOn.Name).Append("\"");
                }

                return a.ToString();
            }
        }
    }
}
