/*
 * Builds the stroke pen for an SVG node from its paint value, opacity, stroke width, dash array,
 * line cap, line join and miter limit. It returns null when the paint resolves to none or empty,
 * or when the stroke width is zero.
 */
using ibex4.svg.nodes;
using ibex4.logging;
using ibex4.svg.properties;

namespace ibex4.svg.pens
{
    abstract class PenFactory
    {
        public static IbexPen make(Node node, string attr_name, string attr_opacity_name)
        {
            string defaultvalue = "";
            if ("fill".Equals(attr_name))
                defaultvalue = "black";
            else if ("stroke".Equals(attr_name))
                defaultvalue = "none";

            string specified = node.getStringInherited(attr_name, defaultvalue);
            if (("none".Equals(specified) || specified == null) || specified.Length == 0)
            {
                return null;
            }

            // Unlike BrushFactory, only the named opacity is used, with no multiplication by
            // opacity; any other name leaves 1.
            float opacity = 1;
            if(Svg.FillOpacity.Equals(attr_opacity_name))
                opacity = node.getFillOpacity().getFloat();

            if(Svg.StrokeOpacity.Equals(attr_opacity_name))
                opacity = node.getStrokeOpacity().getFloat();

            float w=node.getStrokeWidth();
            if(w==0)
                return null;

            StrokeDashArrayProperty sda = node.getStrokeDashArrayProperty();
            float[] array = null;
            // A dash array of none stays null.
            if(!sda.getIsNone())
                array = sda.getArray();

            string linecap = node.getStrokeLineCapProperty().getString();
            string linejoin = node.getStrokeLineJoinProperty().getString();
            float miterlimit = node.getStrokeMiterLimitProperty();

            // currentColor and url(...) references both produce a black pen, since gradients are
            // not applied to pens here.
            if ("currentColor".Equals(specified) || specified==null || specified.Length==0)
                return new IbexPen("black", w, opacity, array, linecap, linejoin, miterlimit);

	        // url(#Gradient2)
	        if(specified.StartsWith("url("))
	            return new IbexPen("black", w, opacity, array, linecap, linejoin, miterlimit);

            return new IbexPen(specified, w, opacity, array, linecap, linejoin, miterlimit);
        }
    }
}
