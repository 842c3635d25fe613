using System;
using System.Collections;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// This class is a service class for use by IntermediateFormat.
    /// 
    /// The idea is that the knowledge about what to do upon finding a
    /// new open tag is isolated into these single-purpose classes.
    /// </summary>
    abstract class HeaderProcessor
    {
        //////////////////////////
        // Constants
        //////////////////////////

        protected const int STACKSIZEWITHROOT = 1;        

        //////////////////////////
        // Public Methods
        //////////////////////////

        /// <param name="header">header object to be modified </param>
        /// <param name="name">local or qualified name of header (whichever is used)</param>
        public abstract bool  assignHeaderType(IntermediateFormatHeader header, System.String name, ibex4.collections.ExtendedMap<string,string> attributes);

        /// <param name="name">local or qualified name of header (whichever is used)</param>
        public abstract bool matchesElementName(System.String name);

        /// <summary>
        /// Implementations check the stack depth or the header on top of the stack. They attach the
        /// header either to headers or to the parent's subheaders, and throw when the nesting is
        /// not allowed.
        /// </summary>
        public abstract void updateHeaderStack(IntermediateFormatHeader header, System.Collections.Stack headerStack, ibex4.formattingobjects.ExtendedList<object> headers);

        public abstract System.String getName();

    }
}
