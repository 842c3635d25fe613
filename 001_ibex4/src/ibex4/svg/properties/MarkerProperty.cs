/*
 * Shared parsing for the marker-start, marker-mid and marker-end properties, whose subclasses only
 * supply the attribute name; the default value is none.
 */
using System;
using ibex4.svg.nodes;
using ibex4.regularex;
using ibex4.logging;

namespace ibex4.svg.properties
{
    // used for marker-start marker-mid marker-end
    class MarkerProperty : StringProperty
    {
        protected MarkerProperty(string attr_name, Node node) : base(attr_name, node, "none", true)
        {
        }

        /// <summary>
        /// Parses on every call without caching. A value of none or null gives null, and
        /// url(#Arrow) gives Arrow. Any other value logs a warning each time it is read and returns
        /// null.
        /// </summary>
        public string getUrl()
        {
            if (m_value == null)
                return null;
            if ("none".Equals(m_value))
                return null;

            string url = null;

            // url(#Arrow)
            RegexWrapper rxURL = new RegexWrapper("url\\(#(.+)\\)");
            if (rxURL.getIsMatch(m_value))
            {
                RegexResult mr = rxURL.execute(m_value);
                url = mr.getMatchZeroGroupOne("");
            }
            
            if (url == null) {
                Logger.getLogger().warning("cannot parse marker url \"" + m_value + "\"");
            }

            return url;
        }
    }

    internal class MarkerEndProperty : MarkerProperty
    {
        public MarkerEndProperty(Node node) : base("marker-end", node)
        {
        }
    }

    internal class MarkerStartProperty : MarkerProperty
    {

        public MarkerStartProperty(Node node) : base("marker-start", node)
        {
        }
    }

    internal class MarkerMidProperty : MarkerProperty
    {

        public MarkerMidProperty(Node node) : base("marker-mid", node)
        {
        }
    }
}
