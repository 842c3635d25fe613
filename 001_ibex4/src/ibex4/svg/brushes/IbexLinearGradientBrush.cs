/*
 * Builds a linear gradient brush from a gradient node. It pulls in attributes and children through
 * the referenced link and records gradientUnits, which defaults to objectBoundingBox. Each stop
 * child becomes a colour and a position, kept in two parallel lists in child order; other children
 * are ignored.
 */
using System;
using ibex4.color;
using ibex4.svg.nodes;
using ibex4.svg.properties;

namespace ibex4.svg.brushes
{
    class IbexLinearGradientBrush : IbexGradientBrush
    {
        SvgColorBlend _color_blend = new SvgColorBlend();


        public IbexLinearGradientBrush(LinearGradientNode gradient)
        {
            addAttributesAndChildrenFromXREF_LINK(gradient);
            _gradient_units = gradient.getString("gradientUnits", "objectBoundingBox");
           

            foreach (Node c in gradient.getChildren())
            {
                if (c is StopNode)
                {
                    StopNode node = (StopNode)c;
                    string stop_color = node.getStopColor();
                    float offset = node.getOffset().getFloat();
                    // ratio to percent
                    NumericProperty stpf = node.getOffset();
                    // An offset written without % is a 0-to-1 ratio and is multiplied by 100, so
                    // 0.5 becomes 50; a percentage is kept as parsed.
                    if (!stpf.getSpecified().EndsWith("%"))
                    {
                        offset *= 100;
                    }
                    _color_blend.colors.push_back(ColorFactory.make(stop_color));
                    _color_blend.positions.push_back(offset);
                }
            }
        }
        public SvgColorBlend getColorBlend()
        {
            return _color_blend;
        }
    }
}
