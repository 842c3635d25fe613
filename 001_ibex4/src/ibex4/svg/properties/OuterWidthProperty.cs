/*
 * Resolves the width or height of an outer SVG element from its raw attribute text into _value. A
 * missing attribute gives 0, a number with a recognized unit is scaled by that unit's multiplier,
 * and a bare number is scaled by 750. A percentage is taken of the matching dimension on the
 * containing formatting object, with the settings' SVG default size as fallback.
 * OuterWidthProperty and OuterHeightProperty only choose the attribute name.
 */
using System;
using ibex4.svg.nodes;
using ibex4.exceptions;
using ibex4.regularex;
using ibex4.constants;
using ibex4.logging;
using ibex4.logical;
using ibex4.properties;
using ibex4.utils.helpers;

namespace ibex4.svg.properties
{
    abstract class OuterProperty : NumericProperty
    {
        public OuterProperty(SvgNode node, string name) // happens to be positive in this case
        {
            ibex4.collections.ExtendedMap<string,string> attrs=node.getAttributes();
            if(attrs==null)
                _value=0;
            else
            {
                if(!attrs.ContainsKey(name))
                    _value = 0;
                else
                {
                    string asString = attrs[name];
                    float multiplerMap_ToUserUnits = 1;
                    if (asString != null)
                    { 
                        StringMultiplierPair pair=new StringMultiplierPair(asString);
                        // When a unit is recognized, the pair holds the number without its unit
                        // and the multiplier to apply.
                        if(getMultiplerFromUnitsAndRemove(pair, false))
                        {
                            // has a unit
                            asString = pair.str;
                            multiplerMap_ToUserUnits = pair.multiplier;
                        }
                        else
                        {
                            if (asString.EndsWith("%"))
                            {
                                if ("width".Equals(name))
                                {
                                    // The fallback is the configured default size in points scaled
                                    // by 1000; a default of 200 points gives 200000.
                                    _value = lookForDimensionsOnContainingFOElement(node, name, asString, (float)(( node.getInfo().rc.Settings.SVGDefaultWidthPoints * 1000)));
                                }
                                else
                                {
                                    _value = lookForDimensionsOnContainingFOElement(node, name, asString, (float)(node.getInfo().rc.Settings.SVGDefaultHeightPoints * 1000));
                                }

                                return;
                            }
                            else
                            { 
                                // number with no units specified, assume its 48px for SVG?
                                multiplerMap_ToUserUnits = 750; // DEFAULT FOR SVG IS 48px
                            }
                        }
                    }
                    try
                    {
                        // If the text does not parse, the exception is swallowed and this
                        // constructor assigns no value.
                        _value = Convert.ToSingle(asString, ByteHelper.NZFormat) * multiplerMap_ToUserUnits;
                    }
                    catch (Exception ) { }
                }
            }
        }

        private float lookForDimensionsOnContainingFOElement(SvgNode node,string attribute_name, string specified, float adefault)
	    {
	        // Width and height each pass a primary and a fallback property id; any other attribute
	        // name returns the default.
	        if("width".Equals(attribute_name))
	        {
                return lookForDimensionsOnContainingFOElement(node, specified, adefault, 100, 101);
	        }
	        else if("height".Equals(attribute_name))
	        {
                return lookForDimensionsOnContainingFOElement(node, specified, adefault, 99, 98);
	        }

            return adefault;
	    }


        private float lookForDimensionsOnContainingFOElement(SvgNode node, string specified, float adefault, short property_id, short fallback_property_id)
        {
            ObjectWithAttributes containing_fo = node.getInfo().containing_fo;
            if (containing_fo == null)
                return adefault;
            if (specified == null)
                return adefault;

            if (!specified.EndsWith("%"))
                return adefault;

            

            try
            {
                // The default is used when the containing element has neither property, when the
                // primary one is auto or a scaling constant, or when its specified value reads
                // auto.
                if (!containing_fo.GetHasProperty(property_id) && !containing_fo.GetHasProperty(fallback_property_id))
                    return adefault;

                // calculate the mps of the referenced object
                ibex4.properties.Property width = containing_fo.get(property_id);
                if (width.getIsAuto(containing_fo) || width.getIsAScalingConstant())
                    return adefault;
                string spec_with_context = containing_fo.get(property_id).getSpecifiedWithUnits();
                if ("auto".Equals(spec_with_context))
                    return adefault; // auto has already been resolved - it really means 100%

                // mps = Maximum Points.Size
                // mps is measured in TPts this is conceptually a pain , but its hard to avoid without rewriting a LOT
                float mps = containing_fo.get(property_id).getMps(containing_fo);

                // now cut the % away
                specified = ibex4.utils.helpers.StringHelper.removeTrailing(specified, "%");
                // For 50% and an mps of 300000 this gives 0.5 times 300000, which is 150000. A
                // zero or negative percentage returns the default, and so does any exception in
                // this block.
                float percent = SvgRect.parseToFloat(specified);
                if (percent <= 0)
                    return adefault;

                // specified is a percentage as a floating point number 1 - 100
                percent /= 100; // change to 0 to 1 scaling
                return percent * mps;
            }
            catch (Exception e) { return adefault; }
        }
    }

    class OuterWidthProperty : OuterProperty
    {
        public OuterWidthProperty(SvgNode node) : base(node,"width")
        {
        }
    }
}
