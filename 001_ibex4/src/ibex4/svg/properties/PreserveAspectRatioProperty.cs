/*
 * Reads the preserveAspectRatio attribute of a node, inherited if needed, and keeps its align
 * keyword and its meet or slice keyword as strings. Each regex searches the whole trimmed value,
 * so keyword order and extra text do not matter. "xMidYMid" and "meet" are the fallbacks.
 */
using ibex4.regularex;
using ibex4.svg.nodes;

namespace ibex4.svg.properties {

    #region Class preserveaspectratioProperty --------------------------------------

    ///<summary>
    ///http: ///www.w3.org/TR/SVG11/coords.html#PreserveAspectRatioAttribute
    /// preserveAspectRatio=
    /// [defer] <align> [<meetOrSlice> ]
    /// align = "none" | "xMinYMin" | "xMidYMin" | "xMaxYMin" | "xMinYMid" | "xMidYMid" | "xMaxYMid" | "xMinYMax" | "xMidYMax" | "xMaxYMax"	
    /// </summary>
    internal class PreserveAspectRatioProperty {

        public PreserveAspectRatioProperty(Node node) {
            // If the attribute is absent, the inherited lookup falls back to "xMidYMid". When it
            // returns null, both fields stay null.
            string val = node.getStringInherited("preserveAspectRatio", "xMidYMid");
            if (val == null) {
                return;
            }
            val = val.Trim();

            RegexResult phr = reAlign.execute(val);



            // Takes group one of the first align match, with "xMidYMid" as the fallback.
            _align = phr.getMatchZeroGroupOne("xMidYMid");

            phr = reMeetOrSlice.execute(val);
            // The meet/slice search runs on the same trimmed value, with "meet" as the fallback.
            _meetOrSlice = phr.getMatchZeroGroupOne("meet");


        }

        public string getAlign() {
            return _align;
        }

        public string getMeet() {
            return _meetOrSlice;
        }

        static RegexWrapper reAlign = new RegexWrapper(@"(none|xMinYMin|xMidYMin|xMaxYMin|xMinYMid|xMidYMid|xMaxYMid|xMinYMax|xMidYMax|xMaxYMax)");
        static RegexWrapper reDefer = new RegexWrapper(@"(defer)");
        static RegexWrapper reMeetOrSlice = new RegexWrapper(@"(meet|slice)");

        string _align;
        string _meetOrSlice;
    }

    #endregion Class preserveaspectratioProperty -----------------------------------
}
