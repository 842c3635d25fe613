/*
 * Reports the type name "style" and otherwise behaves as a TSpanNode, taking over its text buffer
 * and whitespace handling.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;
namespace ibex4.svg.nodes
{
	class StyleNode : TSpanNode
	{
	    public override string getTypeName() { 
            return "style";
        }
	}
}
