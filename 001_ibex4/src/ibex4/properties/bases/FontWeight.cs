/*
 * Normalises font-weight to either "normal" or "bold". Numeric weights 100 to 600 map to normal
 * and 700 to 900 map to bold. "bolder" and "lighter" map to fixed values rather than being
 * computed relative to the parent. Percentages resolve against the parent's font size.
 */
using System;

using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.renderer;


namespace ibex4.properties.bases
{
    abstract internal class FontWeight : Property
	{
		private static ExtendedMap<object, object> _map;

		static FontWeight()
		{
			_map = new ExtendedMap<object, object>();
			_map["100"] = "normal";
			_map["200"] = "normal";
			_map["300"] = "normal";
			_map["400"] = "normal";
			_map["500"] = "normal";
			_map["600"] = "normal";
            _map["700"] = "bold";
            _map["800"] = "bold";
            _map["900"] = "bold";
            _map["normal"] = "normal";
            _map["bold"] = "bold";
            _map["bolder"] = "bold";
            _map["lighter"] = "normal";
        }

        public FontWeight(RenderingContext rc) : base(rc)
        {}

        public override Len getPercentageOf(ObjectWithAttributes container)
        {
            return getPercentageOfFontSizeOfParent(container);
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            // A string with no map entry is passed on only if it contains "(", so that expressions
            // still reach the base parser. Anything else is warned about and not stored by this
            // method.
            string n = _map.getString(s);
            if (n == null)
            {
                if (s.IndexOf("(") > -1)
                {
                    base.setSpecified(rc, s);
                }
                else
                {
                    ibex4.logging.Logger.getLogger().warning("Cannot set font-weight to '" + s + "' using 'normal'");
                }
            }
            else
            {
                base.setSpecified(rc, n);
            }
        }
    }
}
