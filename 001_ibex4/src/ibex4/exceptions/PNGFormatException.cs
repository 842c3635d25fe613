/*
 * Subtype of ImageFormatException that forwards a file name and message to its base.
 */
using System;

namespace ibex4.exceptions
{
    [Serializable]
    public class PNGFormatException : ImageFormatException
    {
        public PNGFormatException(string fileName, string s) : base(fileName, s)
        {
        }
    }
}
