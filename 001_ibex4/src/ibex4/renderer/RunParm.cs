/*
 * Holds the command line option names for the XML and XSL file names.
 */
namespace ibex4.renderer
{
    abstract class RunParm
    {
        #region CommandLineInterface 

        public const string XML_FILE_NAME = "xml-file-name";
        public const string XSL_FILE_NAME = "xsl-file-name";

        #endregion
    }
}
