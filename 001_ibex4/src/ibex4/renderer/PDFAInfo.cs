/*
 * Holds the PDF/A settings that the pdfa element handler fills from attributes.
 */
using System;

namespace ibex4.renderer
{
    class PDFAInfo
    {
        public String color_profile_file_name;
        public String registryName;
        public String info;
        public String outputCondition;
        public String outputConditionIdentifier;
    }

}
