/*
 * Holds process-wide rendering and logging settings as static members of UA2: one compile-time
 * constant, two read-only strings and five mutable flags, so a flag changed at run time is seen by
 * every later reader in the process.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.utils.helpers;
using ibex4.utils;
using System.Xml.XPath;
using ibex4.formattingobjects;

namespace ibex4.config {
    #region class UA2

    internal class UA2 {

		public const int IMAGE_QUALITY_DEFAULT = 100;

		public static readonly string MinimumWidth = "1cm";

        public static bool PreferColumnsSpannedOverWidthOnCells = true;
		//
		// Secure Output Intent = Digital Signing
		//
		public static bool SecurityEnableDigitalSigning = false;
		public static bool LinkToFirstPageOfIDBlockNotLast = true;
        public static bool LogFontRegistryDetails = false;
        public static readonly string DefaultForegroundColor = "black";
        public static bool LogFontMatchingProcess = false;
    }

    #endregion

}
