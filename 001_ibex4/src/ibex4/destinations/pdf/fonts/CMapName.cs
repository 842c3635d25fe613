/*
 * Produces the CMap name strings for a ToUnicode CMap. getFullName joins _registry, the UCS
 * ordering and _supplement with hyphens, so with the defaults it returns _registry + "-UCS-0".
 * getOrdering returns the UCS ordering when the rendering settings embed TrueType fonts, and the
 * Identity ordering otherwise. _registry is static so ToUnicodeCMap can read it without an
 * instance.
 */
using ibex4.constants;
using ibex4.utils;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.fonts;
using ibex4.destinations.pdf;
using ibex4.destinations;
using ibex4.renderer;

using ibex4.utils.helpers;

namespace ibex4.destinations.pdf.fonts
{
    // Adobe-Identity-012
    // Adobe-Identity-0—Adobe-CNS1-0—Adobe-GB1-0—Adobe-Japan1-0—Adobe-Japan2-0—Adobe-KR—Adobe-KR-0
    //'Adobe-Identity-0'(UTF-8 byte string with spaces)
    //  7.10.3
    //  tbl 117
    internal /*private*/ class CMapName
    {
        public static string _registry = "Adobe";
        /* private */ string _ordering_ucs = "UCS";
        /* private */ string _ordering_identity = "Identity";
        /* private */ public int _supplement = 0;

        public string getFullName()
        {
            string rez = "";

            rez += _registry + "-" + _ordering_ucs + "-" + _supplement.ToString();

            return rez;
        }

        public string getOrdering(RenderingContext rc)
        {
            if (rc.Settings.EmbedTrueTypeFonts)
            {
                return _ordering_ucs;
            }
            return _ordering_identity;
        }
    }
}
