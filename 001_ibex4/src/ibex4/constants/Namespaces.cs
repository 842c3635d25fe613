/*
 * Holds XML namespace URIs as static string fields, so code can use them without creating an
 * instance. They cover XSL-FO, SVG, Dublin Core, RDF, XMP, the PDF/A extension-schema namespaces,
 * and the program's own IBEX extension namespace. The constructor does nothing.
 */
namespace ibex4.constants
{
    class Namespaces
    {
        public Namespaces()
        {
        }

        public static string FO = "http://www.w3.org/1999/XSL/Format";
        public static string IBEX = "http://www.xmlpdf.com/2003/ibex/Format";
        public static string SVG = "http://www.w3.org/2000/svg";
        public static string DC = "http://purl.org/dc/elements/1.1/";
        public static string PDF = "http://ns.adobe.com/pdf/1.3/";
        public static string RDF = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
        public static string XMP = "http://ns.adobe.com/xap/1.0/";
        public static string PDFASCHEMA = "http://www.aiim.org/pdfa/ns/schema";
        public static string PDFAPROPERTY = "http://www.aiim.org/pdfa/ns/property";
        public static string PDFATYPE = "http://www.aiim.org/pdfa/ns/type";
        public static string PDFAFIELD = "http://www.aiim.org/pdfa/ns/field";
    }
}
