/*
 * Reads a numeric SVG attribute, inherited if needed, and converts units to pixels. A unit suffix
 * picks a multiplier that is first set in thousandths of a point, then scaled by 96/72000. Percent
 * signs are stripped, and only the first number of a space- or comma-separated list is kept. If
 * parsing fails, the default is kept, and clamp can bound the value afterwards.
 */
using ibex4.collections;
using ibex4.regularex;
using ibex4.svg.nodes;
using ibex4.utils.helpers;
using System;

namespace ibex4.svg.properties {
    /// <summary>
    /// non graphic attributes can be specified in a svg with px or cm. Returns value in pixels.
    /// </summary>
    // <svg height="800" width="632">
    internal class NumericProperty : SvgProperty {
        protected float _value;
        protected String _specified;

        protected NumericProperty() {
        }

        public NumericProperty(String name,Node node,float defa) {
            set(name,null, node, defa);
        }

        public NumericProperty(String primary_name, String secondary_name,Node node,float defa) {
            set(primary_name, secondary_name, node, defa);
        }

        public String getSpecified() {
            return _specified;
        }

        public void setFloat(float val) {
            _value = val;
        }

        /// <summary>
        /// Strips a known unit suffix and sets the multiplier in thousandths of a point; 72000 per
        /// inch. With return_pixels the multiplier is scaled by 96/72000, so "2cm" gives about
        /// 75.59 px and "px" gives 1. It returns false, leaving pair unchanged, for null input or
        /// an unknown suffix.
        /// </summary>
        public static bool getMultiplerFromUnitsAndRemove(StringMultiplierPair pair,bool return_pixels) {

            if (pair==null ||  pair.str == null) {
                return false;
            }
            if (pair.str.EndsWith("in")) {
                pair.str = StringHelper.removeLast(pair.str, "in");
                pair.multiplier = 72000f;

                if (return_pixels) {
                    pair.multiplier *= (96f / 72000f);
                }
                return true;
            }
            if (pair.str.EndsWith("cm")) {
                pair.str = StringHelper.removeLast(pair.str, "cm");
                pair.multiplier = 28344.67f;

                if (return_pixels) {
                    pair.multiplier *= (96f / 72000f);
                }

                return true;
            }
            if (pair.str.EndsWith("pt")) {
                pair.str = StringHelper.removeLast(pair.str, "pt");
                pair.multiplier = 1000f;
                if (return_pixels) {
                    pair.multiplier *= (96f / 72000f);
                }
                return true;
            }
            if (pair.str.EndsWith("pc")) {
                pair.str = StringHelper.removeLast(pair.str, "pc");
                pair.multiplier = 12000f;
                if (return_pixels) {
                    pair.multiplier *= (96f / 72000f);
                }
                return true;
            }
            if (pair.str.EndsWith("mm")) {
                pair.str = StringHelper.removeLast(pair.str, "mm");
                pair.multiplier = 2834.467f;
                if (return_pixels) {
                    pair.multiplier *= (96f / 72000f);
                }
                return true;
            }

            if (pair.str.EndsWith("px")) {
                pair.str = StringHelper.removeLast(pair.str, "px");
                pair.multiplier = 72000f / 96f;
                if (return_pixels) {
                    pair.multiplier *= (96f / 72000f);
                }
                return true;
            }
            return false;
        }

        public void clamp(float min, float max) {
            if (_value < min) {
                _value = min;
            }
            else if (_value > max) {
                _value = max;
            }
        }


        /// <summary>
        /// Cuts at the first space if there is one, otherwise at the first comma, so "10 20" gives
        /// "10".
        /// </summary>
        private string getFirstNumberOfMany(string val) {
            if (val == null) {
                return val;
            }
            val = val.Trim();

            int ii = val.IndexOf(' ');
            int ii2 = val.IndexOf(',');
            if (ii < 0 && ii2 < 0) {
                return val;
            }
            int min_ix = ii;
            if (ii < 0) {
                min_ix = ii2;
            }
            val = StringHelper.sub(val, 0, min_ix);
            return val;
        }

        /// <summary>
        /// The value starts at the default, so a failed parse below leaves the default in place.
        /// </summary>
        void set(string primary_name, string secondary_name, Node node, float default_value) {
            _value = default_value;
            ExtendedMap<string, string> map = node.getAttributes();
            string use_this_key_to_search = primary_name;

            // The secondary name is used only when the primary attribute is absent and the
            // secondary is present.
            if (map != null) {
                if (!map.ContainsKey(primary_name)) {
                    if (secondary_name != null && map.ContainsKey(secondary_name)) {
                        use_this_key_to_search = secondary_name;
                    }
                }
            }
            // The default is passed as a string, so an uninherited default goes through the same
            // unit parsing as a specified value.
            string s = SvgRect.parseToString(default_value);

            String val = node.getStringInherited(use_this_key_to_search, s);
            float mult = 1f;
            if (val != null) {
                _specified = val;
                StringMultiplierPair pair = new StringMultiplierPair(val);
                if (getMultiplerFromUnitsAndRemove(pair,true)) {
                    val = pair.str;
                    mult = (float)pair.multiplier;
                }
                else if (val.EndsWith("%")) {
                    val = StringHelper.removeLast(val, "%");
                    mult = 1f;
                }
                else {
                    mult = 1f;
                }
                val = getFirstNumberOfMany(val);
            }
            // A conversion exception is swallowed, leaving the earlier default.
            try {
                _value = Convert.ToSingle(val, ByteHelper.NZFormat) * (float)mult;
            }
            catch (Exception) {

            }
        }

        override public float getFloat() {
            return _value;
        }

        override public int getInt() {
            return (int)_value;
        }
    }
}
