/*
 * Attribute value read from a node, either inherited or direct, with a default, and kept as a
 * string. The five-argument constructor also normalises units: pt and pc values become plain
 * numbers scaled by 1.25, with pc also multiplied by 12, and then a unit is appended if it is
 * missing.
 */
using ibex4.svg.nodes;
using ibex4.utils.helpers;
using System;

namespace ibex4.svg.properties
{
    internal class StringProperty
    {
        protected string m_value;

        protected StringProperty(string attr_name, Node node, string default_value, string append_if_missing, bool inherited)
        {
            string v = null;

            if (inherited)
            { v = node.getStringInherited(attr_name, default_value); }
            else
            { v = node.getString(attr_name, default_value); }

            m_value = v;

            // Values of two characters or fewer, such as a bare unit, skip the conversion.
            if (m_value != null && m_value.Length > 2)
            {
                if (m_value.EndsWith("pt"))
                {
                    string no_unit = null;
                    no_unit = StringHelper.removeTrailing(m_value, "pt");
                    float fl = 0;
                    try
                    {
                        fl = SvgRect.parseToFloat(no_unit);
                        // For example "8pt" becomes "10". If parsing throws, the value keeps its
                        // original text.
                        fl *= 1.25f;
                        m_value = SvgRect.parseToString(fl);
                    }
                    catch (Exception) { }
                }

                // This check runs on the value as left by the pt branch.
                if (m_value.EndsWith("pc"))
                {
                    string no_unit = null;
                    no_unit = StringHelper.removeTrailing(m_value, "pc");
                    float fl = 0;
                    try
                    {
                        fl = SvgRect.parseToFloat(no_unit);
                        // For example "2pc" becomes 2 times 15, which is "30".
                        fl *= (12.0f * 1.25f);
                        m_value = SvgRect.parseToString(fl);
                    }
                    catch (Exception) { }
                }
            }

            // For pt, the unit is added only after a digit: "10" becomes "10pt" and "large" stays
            // as it is. Any other unit is appended unconditionally. As a result "8pt" ends up as
            // "10pt".
            if (m_value != null && !(m_value.EndsWith(append_if_missing)))
            {
                if ("pt".Equals(append_if_missing))
                {
                    if (CharHelper.IsDigit(m_value[m_value.Length - 1]))
                    {
                        m_value = m_value + append_if_missing;
                    }
                }
                else
                {
                    m_value = m_value + append_if_missing;
                }
            }
        }

        /// <summary>
        /// This form keeps the value exactly as read, with no unit handling.
        /// </summary>
        protected StringProperty(string attr_name, Node node, string default_value, bool inherited)
        {
            string v = null;

            if (inherited)
            { v = node.getStringInherited(attr_name, default_value); }
            else
            { v = node.getString(attr_name, default_value); }

            m_value = v;
        }

        public virtual string getString() { return m_value; }
    }
}
