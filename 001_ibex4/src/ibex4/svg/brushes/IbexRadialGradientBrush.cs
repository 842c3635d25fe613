/*
 * Builds a radial gradient brush from an SVG radial gradient node by reading units, center, radius
 * and focal point, then collecting stop children into a color blend that getColorBlend returns.
 */
using ibex4.color;
using ibex4.svg.nodes;

namespace ibex4.svg.brushes
{
    class IbexRadialGradientBrush : IbexGradientBrush
    {
        SvgColorBlend _color_blend = new SvgColorBlend();

        public float fx;
        public float fy;
        public float cx;
        public float cy;
        public float r;

        public IbexRadialGradientBrush(RadialGradientNode gradient)
        {

            addAttributesAndChildrenFromXREF_LINK(gradient);
            // When gradientUnits is absent the units default to objectBoundingBox.
            _gradient_units = gradient.getString("gradientUnits", "objectBoundingBox");

            cx = gradient.getCX();
            cy = gradient.getCY();
            r = gradient.getR().getFloat();
            // A missing fx or fy falls back to the center, so cx = 0.5 with no fx gives fx = 0.5.
            if (gradient.getHas("fx"))
            {
                fx = gradient.getFx();
            }
            else
            {
                fx = cx;
            }
            if (gradient.getHas("fy"))
            {
                fy = gradient.getFy();
            }
            else
            {
                fy = cy;
            }

            // Only stop children count, and each one pushes its color and offset together, so
            // index i of colors pairs with index i of positions, in document order.
            foreach (Node c in gradient.getChildren())
            {
                if (c is StopNode)
                {
                    StopNode node = (StopNode)c;
                    string stop_color = node.getStopColor();
                    float offset = node.getOffset().getFloat();
                    float opacity = node.getStopOpacity();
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
