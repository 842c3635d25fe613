/*
 * Holds the PDF/X settings that the pdfx element handler fills from attributes.
 */
using System;

namespace ibex4.renderer
{
    class PDFXInfo
    {
        public String colorProfileFileName;
        public String registryName;
        public String info;
        public String outputCondition;
        public String outputConditionIdentifier;
    }
}
