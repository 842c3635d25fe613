/*
 * Pairs a font's unique and base names with a settable number, and renders the font into a list of
 * objects through a rendering context.
 */
using ibex4.formattingobjects;
using ibex4.renderer;
using System;

namespace ibex4.interfaces
{
    internal interface IPhysicalFont
    {
        string getUniqueName();
        void setNumber(int n);
        int getNumber();
        ExtendedList<object> render(RenderingContext rc);
        String getBaseFont();
	}
}
