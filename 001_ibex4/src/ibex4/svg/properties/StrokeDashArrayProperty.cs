/*
 * Turns the stroke-dasharray string into a float array on first use and caches it in m_array.
 */
using System;
using ibex4.svg.nodes;
using ibex4.constants;
using ibex4.logging;

namespace ibex4.svg.properties
{
    class StrokeDashArrayProperty : StringProperty
    {
        float[] m_array;
        public StrokeDashArrayProperty(Node node)
            : base("stroke-dasharray", node, "none", true)
        {
        }

        public bool getIsNone()
        {
            return "none".Equals(m_value);
        }

        public float[] getArray()
        {
            // A value of none or null returns null without caching, so it is checked again on each
            // call.
            if (m_array == null)
            {
                if (getIsNone())
                    return null;
                if (m_value == null)
                    return null;

                char[] delim = { ',', ' ' };

                // remove consecutive commas with spaces
                string nu = "";

                // Drops a comma that follows a space and a space that follows a comma, so 5, 3, 2
                // becomes 5,3,2 before it is split on commas and spaces.
                for (int z = 0; z < m_value.Length; z++)
                {
                    char c = m_value[z];
                    if (nu.Length == 0)
                    {
                        nu += c;
                        continue;
                    }

                    if (((nu[nu.Length - 1] == ' ') && (c == ',')))
                        continue;

                    if (((nu[nu.Length - 1] == ',') && (c == ' ')))
                        continue;

                    nu += c;
                }
                nu = nu.Trim();

                string[] t = ibex4.utils.helpers.StringHelper.Split(nu, delim);
                if (t == null || t.Length == 0)
                    return null;

                // An odd count is made even by appending a copy of the list, so 5,3,2 becomes
                // 5,3,2,5,3,2.
                if (t.Length % 2 == 1)
                {
                    // POINTLESS! duplicate and add to end to correct to even length!
                    string[] old = t;

                    t = new string[t.Length * 2];

                    Array.Copy(old, t, old.Length);
                    Array.Copy(old, 0, t, old.Length, old.Length);
                }

                float[] copy = new float[t.Length];

                for (int z = 0; z < t.Length; z++)
                {
                    string s = t[z];
                    // Each entry is converted with SvgRect.parseToFloat.
                    copy[z] = SvgRect.parseToFloat(s);
                }

                m_array = copy;
            }

            return m_array;
        }
    }
}
