/*
 * An empty subclass of PrimitiveDictionary. It adds no entries or behavior beyond the base
 * dictionary.
 */
using ibex4;
using ibex4.color;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.logical;
using ibex4.xml;
using ibex4.fonts;
using ibex4.destinations.pdf.fonts;
using ibex4.imageloaders;
using ibex4.utils;
using ibex4.logging;

namespace ibex4.destinations.pdf
{
    class PDFGroupEntry : PrimitiveDictionary
    {   

    }
}
