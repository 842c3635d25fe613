/*
 * ParserFactory cannot be instantiated; make returns a new ShiftReduceParser on each call, typed
 * as ParserBase.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.parser2;
using ibex4.parser;
using ibex4.properties;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.parser
{
    using ibex4.parser;
    using ibex4.parser2;

    internal abstract class ParserFactory
    {
        public static ParserBase make()
        {
            return new ShiftReduceParser();
        }
    }
}
