using System;
using System.Reflection;
using System.Text;
using ibex4.exceptions;
using ibex4.licensing;
using ibex4.logging;

namespace ibex4.versioning {
/// <summary>
    /// Defines branding method for the whole solution.
    /// </summary>
    internal class XVersion {

        public static String getInfoVersion() {
            return m_infoVersion;
        }

        public static String GetVersionNumber() {
            return m_buildIndependentVersion;
        }

        /// <summary>
        /// Gives version info that remains stable between builds.
        /// I.e. does not include the build number.
        /// </summary>
        /// <returns></returns>
        public static String GetBuildIndependentVersion() {
            return m_buildIndependentVersion;
        }

        //Accessor methods
        public static bool GetEvaluation() {
            // Runs the check once per process under _lock. After that, the flag and the
            // info-version suffix are fixed.
            lock (_lock) {
                if (!m_checkedLicense) {
                    try {
                        // Assume licensed. Any exception from the check other than
                        // UpgradeRequiredException switches to evaluation.
                        m_evaluation = false;

                        // Check license, throw UpgradeRequiredException if needed.
                        OldGenerator.checkLicense();
                    }
                    catch (UpgradeRequiredException ur) {
                        // Passed on with m_checkedLicense still false, so the next call checks
                        // again.
                        throw ur;
                    }
                    catch (Exception) {
                        m_evaluation = true;
                    }

                    // Only evaluation runs read the trial data. An expiry exception leaves before
                    // m_checkedLicense is set, so every later call throws again.
                    if (m_evaluation) {
                        LicensedObject lo = new LicensedObject();
                        lo.validateLicense();
                    }

                    m_checkedLicense = true;

                    if (m_evaluation) {
                        // Appended once, because this block runs only on the first successful
                        // check.
                        m_infoVersion += "/Evaluation";
                    }
                    else
                    if (OldGenerator.getRuntimeLicensed()) {
                        m_infoVersion += "/R";
                    }
                }
            }

            return m_evaluation;
        }

        public static readonly String BUILD_RELEASE_DATE = "2021-06-20";

        /// <summary>
        /// Static field initializers run before this body, so the assembly version replaces the
        /// default in m_buildIndependentVersion. m_infoVersion gets its suffix later, in
        /// GetEvaluation.
        /// </summary>
        static XVersion() {
            StringBuilder sb = new StringBuilder("Ibex PDF Creator ");

            Assembly assy = Assembly.GetExecutingAssembly ();
            Version assyVersion = assy.GetName().Version;
            m_buildIndependentVersion = assyVersion.ToString();

            sb.Append(m_buildIndependentVersion);
            sb.Append(" [.NET 4.0]");

            sb.Append("P");

            m_infoVersion = sb.ToString();
        }

        /// <summary>
        /// Looks like this number stays the same even if total build changes.
        /// </summary>
        private static String m_buildIndependentVersion = "4.11.45.0";

        private static bool m_evaluation = true;
        private static bool m_checkedLicense = false;
        // Extended version, mentions config
        private static String m_infoVersion = "";
        private static Byte[] _lock = new Byte[0];
    }
}
