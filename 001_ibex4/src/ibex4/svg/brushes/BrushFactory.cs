/*
 * Builds the brush that paints an SVG node's fill or stroke. make resolves the paint value with
 * inheritance and computes an opacity. It then returns null for no paint, a gradient brush for a
 * url(...) reference, or otherwise a solid brush. makeGradientBrush builds gradient brushes from
 * the gradient node found in the SVG tree and caches them in the node's SvgInfo, keyed by gradient
 * name and opacity.
 */
using ibex4.collections;
using ibex4.logging;
using ibex4.svg.nodes;
using ibex4.svg.properties;
using ibex4.utils.helpers;

namespace ibex4.svg.brushes
{
    abstract class BrushFactory
    {
        public static IIbexBrush make(Node node, string attr_name, string attr_opacity_name)
        {
            // A missing fill defaults to black and a missing stroke to none; any other attribute
            // name defaults to the empty string, which yields no brush.
            string defaultvalue = "";
            if ("fill".Equals(attr_name))
                defaultvalue = "black";
            else if ("stroke".Equals(attr_name))
                defaultvalue = "none";

            string specified = node.getStringInherited(attr_name, defaultvalue);

            float opacity = 1;
            // When both fill-opacity and opacity are present they multiply, so 0.5 and 0.8 give
            // 0.4; otherwise fill-opacity is used if present, else opacity. An opacity name that
            // matches neither branch leaves the value at 1.
            if (Svg.FillOpacity.Equals(attr_opacity_name))
            {
                if (node.getHas(Svg.FillOpacity) && node.getHas(Svg.Opacity))
                    opacity = node.getFillOpacity().getFloat() * node.getOpacity().getFloat();
                else if (node.getHas(Svg.FillOpacity))
                    opacity = node.getFillOpacity().getFloat();
                else
                    opacity = node.getOpacity().getFloat();
            }


            if (Svg.StrokeOpacity.Equals(attr_opacity_name))
            {
                if (node.getHas(Svg.StrokeOpacity) && node.getHas(Svg.Opacity))
                    opacity = node.getStrokeOpacity().getFloat() * node.getOpacity().getFloat();
                else if (node.getHas(Svg.StrokeOpacity))
                    opacity = node.getStrokeOpacity().getFloat();
                else
                    opacity = node.getOpacity().getFloat();
            }


            // A null return means nothing is painted for this attribute.
            if (("none".Equals(specified) || specified == null) || specified.Length == 0)
            {
                return null;
            }

	        // currentColor is painted as black.
	        if ("currentColor".Equals(specified) || specified==null || specified.Length==0)
                return new IbexSolidBrush(node, "black",opacity, node.getFillOpacity().getFloat());

	        // url(#Gradient2)
	        if(specified.StartsWith("url("))
	        {
	            return makeGradientBrush(node, specified, opacity);
	        }

            return new IbexSolidBrush(node, specified, opacity, node.getFillOpacity().getFloat());
        }

        private static string getGradientName(string specified)
        {
	        // Peels url(, # and ) off the trimmed value, so url(#Gradient2) becomes Gradient2.
	        specified = specified.Trim();
	        if(specified.StartsWith("url("))
	        {
                specified = StringHelper.removeLeading(specified, "url(");
	        }

	        if(specified.StartsWith("#"))
	        {
                specified = StringHelper.removeLeading(specified, "#");
	        }

	        if(specified.EndsWith(")"))
	        {
                specified = StringHelper.removeLast(specified, ")");
	        }

	        return specified;
        }


        private static IIbexBrush makeGradientBrush(Node node, string specified, float opacity)
        {
            SvgInfo info = node.getInfo();
            if (info == null)
                return null;

            specified=getGradientName(specified);
            string cacheKey = specified + "@" + opacity;

            if (info.gradients.ContainsKey(cacheKey))
            {
                IbexGradientBrush brush = (IbexGradientBrush)info.gradients.getObject(cacheKey);
                return brush;
            }

            // A missing SvgInfo, tree or gradient node gives null, which make passes on as no
            // paint.
            SvgTree tree=info.tree;
            if(tree==null)
                return null;

            Node gradientNode=tree.findGradient(specified);

    	    if(gradientNode==null)
	        {
                Logger.getLogger().info("failed to find gradient or pattern \""+specified+"\"");
                return null;
            }

            if(gradientNode is LinearGradientNode)
            {
                // Linear gradients copy their x1, y1, x2 and y2 endpoints and the gradient
                // transform from the node before caching.
                IbexLinearGradientBrush ans = new IbexLinearGradientBrush((LinearGradientNode)gradientNode);

                ans.x1 = gradientNode.getX1();
                ans.x2 = gradientNode.getX2();
                ans.y1 = gradientNode.getY1();
                ans.y2 = gradientNode.getY2();
                
                GradientTransformProperty grp = gradientNode.getGradientTransformProperty();
                ans.gradientTransform=grp.getTransform();

                ans.opacity = opacity;
                info.gradients.setObject(cacheKey, ans);
                return ans;
            }
            else if(gradientNode is RadialGradientNode)
            {
                // Radial gradients set only the transform and opacity here; a found node of any
                // other type yields null.
                IbexRadialGradientBrush ans = new IbexRadialGradientBrush((RadialGradientNode)gradientNode);

	            GradientTransformProperty grp = gradientNode.getGradientTransformProperty();
	            ans.gradientTransform=grp.getTransform();
                info.gradients.setObject(cacheKey, ans);
                ans.opacity = opacity;
                return ans;
            }
            
            return null;
        }
    }
}
