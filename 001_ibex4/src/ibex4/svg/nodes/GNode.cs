/*
 * SVG group node with the type name "g" that accepts a transform and child nodes; finialise does
 * nothing extra for it.
 */
using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.svg.properties;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.svg.nodes
{
	class GNode : Node
	{
		public override bool getSupportsTransform()
		{
			return true;
		}

		public override bool getSupportsChildren()
		{
			return true;
		}

	    public override string getTypeName()
        {
            return "g";
        }

		public override void finialise()
		{
		}
	}
}
