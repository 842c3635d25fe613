/*
 * Holds option values with their defaults as public fields plus one property, covering page size,
 * fonts, leaders, tables, images, PDF output and logging. ForceSVGNamespace is backed by a static
 * field, so setting it through any instance changes it for all instances, while the other fields
 * belong to each instance. validate does nothing. Version is read once from XVersion when the
 * object is built and cannot be reassigned.
 */
using ibex4.utils;
using ibex4.versioning;
using System;

namespace ibex4.logical
{
    public class IbexSettings
    {
        /// <summary>
        /// Public and static, so code can also change it directly without going through an
        /// instance.
        /// </summary>
        public static bool _FSVG = false;
        public bool ForceSVGNamespace
        {
            get
            {
                return _FSVG;
            }
            set
            {
                _FSVG = value;
            }
        }


        public void validate()
        {
        }
        /// <summary>
        /// Equals int.MaxValue.
        /// </summary>
        public int MaxPages = 2147483647;
        public bool LinkShowBorders = false;
        public bool EmbedTrueTypeFonts = true;
        public bool LogOverflow = false;
        public char LeaderDot = '.';
        public char LeaderSpace = ' ';
        public bool OverflowIsVisible = true;
        public string LineHeightNormal = "1.2em";
        /// <summary>
        /// Default page size is A4 portrait, given as strings with units rather than numbers.
        /// </summary>
        public string PageHeight = "297mm";
        public string PageWidth = "210mm";
        public string BaselineShiftSub = "-0.5em";
        public string BaselineShiftSuper = "0.5em";
        public bool ExpandLastCellOfFixedHeightTable = true;
        /// <summary>
        /// Written as a percentage string, whereas the side-float percentages below are plain
        /// floats where 30 means 30 percent.
        /// </summary>
        public string TableCaptionDefaultWidthPercentage = "30%";
        public bool ThrowExceptionOnXSTLException = true;
        public float SideFloatDefaultWidthPercentage = 30;
        public float SideFloatMaxWidthPercentage = 50;
        public bool DisableBorderResolution = false;
        /// <summary>
        /// In thousandths of a point, so 50 is 0.05 pt.
        /// </summary>
        public int MinimumBorderWidthMilliPts = 50;
        public bool WarnIfColumnsWiderThanTable = false;
        public bool PermitSpaceCompression = false;
        public bool PermitSpaceCompressionOfPeriods = true;
        public bool RowKeepImpliesCellKeep = true;
        public bool LogXYOfIdentifiedBlocks = false;
        public bool LogContentOverflow = false;
        /// <summary>
        /// Font-size keyword values as strings with units; the absolute sizes use points, and
        /// Larger and Smaller are em factors relative to the parent size.
        /// </summary>
        public string XX_Large = "20.7pt";
        public string X_Large = "17.4pt";
        public string Large = "14.4pt";
        public string Medium = "12.0pt";
        public string Small = "10.0pt";
        public string X_Small = "8.3pt";
        public string XX_Small = "7.0pt";
        public string Larger = "1.2em";
        public string Smaller = "0.8em";
        public bool AllowPaddingOnRegions = false;
        public bool ConvertPNGToJPEG = true;

        public int WebRequestTimeout = 1300;
        public bool SuppressStackDump = true;
        public bool SuppressUnknownAttributeError = true;
        /// <summary>
        /// Default SVG viewport size in points, used as whole numbers.
        /// </summary>
        public int SVGDefaultWidthPoints = 425;
        public int SVGDefaultHeightPoints = 538;
        public int ImageQuality = 100;
        public float LeaderDotSpacing = 1.0f;
        public float LeaderSpaceSpacing = 1.0f;
        public bool TIFFAsJPEGNotPNG = false;
        public bool PNGStripAlphaBits = false;
        public bool DisableKerning = false;
        public bool DisableNegativeLeading = false;
        public bool Verbose = false;
        public float AutoLayoutOnOverflowReduceIfWiderThanPct = 20.0f;
        public float JustificationPercentAllocatedToSpaces = 100;
        public int DecimalsOnRGBColor = 3;
        public float DoubleBorderProportion = 0.33f;
        public bool DisableBIDI = false;
        public bool DisableBIDIShaping = false;
        public string DefaultFontFamily = "helvetica";
        public string BaseURI_XML = "";
        public string BaseURI_XSL = "";
        public bool SubsetFonts = true;
        /// <summary>
        /// Taken from XVersion.GetBuildIndependentVersion when each instance is created, and
        /// readonly afterwards.
        /// </summary>
        public readonly string Version = XVersion.GetBuildIndependentVersion();
        public int AutoLayoutHeaderRowsToConsider = 10;
        public int AutoLayoutBodyRowsToConsider = 100;
        public int AutoLayoutMinWidthPts = 15;
        public int CoverageBreakPenaltyPerRowspan = 400;
        public bool KeepFOFile = false;
        public int ReadAheadWindow = 20000;
        public int ReadAheadStep = 10000;
        public bool Strict = false;
        public float OversizeFootnoteProportionOfRegionHeight = 0.35f;
        public int LongestPermittedWord = 1024;
        public int AutoFormatMinWidthMultipler = 2;
        public bool UseNotDef = false;
        public int PrintedSoftHyphen = 45;
        public string PDFX_VERSION = "PDF/X-3:2002";
        public bool DetectEmptyPages = false;
        /// <summary>
        /// Paired with DetectEmptyPages, which is off by default.
        /// </summary>
        public int MaxEmptyPagesBeforeException = 5;
        public bool EnableKoreanLineWrapping = false;
        public bool DisableWidowsForLinesWithImages = false;
        public bool FastImageCopy = true;
        public bool CacheImages = false;
        public int VariableTableReadAheadMultiplier = 2;
        public bool DrawBaseline = false;
        public bool StopWhenLayoutFails = false;
    }
}
