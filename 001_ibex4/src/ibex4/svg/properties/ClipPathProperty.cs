/*
 * Parses a clip-path value once, at construction, and keeps the referenced id when the value has
 * the form url(#id).
 */
using System;
using ibex4.svg.nodes;
using ibex4.regularex;
using ibex4.logging;

namespace ibex4.svg.properties
{
    class ClipPathProperty : StringProperty
    {
        private string _url;

        public ClipPathProperty(Node node) : base("clip-path", node, "none", "", false)
        {
	        setFromString();
        }

        public bool getIsAuto()
        {
	        return "auto".Equals(m_value);
        }

        public bool getIsUri()
        {
	        return _url != null;
        }

        public string getUri()
        {
	        return _url;
        }

        private void setFromString()
        {
	        if (m_value == null)
		        return;

	        if ("none".Equals(m_value))
		        return;

            // The capture takes everything between url(# and the closing parenthesis, so
            // url(#clip1) yields clip1.
            RegexWrapper rxInteger = new RegexWrapper("url\\(#(.+)\\)");
	        if (rxInteger.getIsMatch(m_value))
	        {
                RegexResult mr=rxInteger.execute(m_value);
			    _url = mr.getMatchZeroGroupOne("");
	        }

            // A value that is neither none nor a parsable url is logged and replaced by none, so
            // getIsUri returns false.
            if (_url == null)
	        {
                Logger.getLogger().warning("cannot parse clip-path \"" + m_value + "\"");
                m_value = "none";
            }
        }
    }
}
