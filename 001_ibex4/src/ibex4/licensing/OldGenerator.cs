/*
 * Keeps license state in static fields and offers methods to set and query it. setRuntimeKey
 * stores a key string and rejects one that starts with "001". For a key starting "000" it compares
 * a date embedded in the key with XVersion.BUILD_RELEASE_DATE. It then verifies the key by
 * RC4-encrypting bytes taken from its first 32 characters and comparing the Base64 result with the
 * rest; on success it marks the state validated and runtime-licensed. checkLicense runs
 * InternalGenerator validation under a lock unless the state is already validated. findLicense
 * searches a fixed sequence of directories for the license file and returns an open read stream,
 * or null after logging where it looked.
 */
using System;
using System.IO;
using System.Reflection;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.versioning;
using ibex4.exceptions;
using ibex4.formattingobjects;

namespace ibex4.licensing {
	/// <summary>
	/// Generator holds the private production key which will be 
	/// generated once all checks have taken place.
	/// </summary>
	internal class OldGenerator {

		//--------------------------------------------------------------
		#region String version()

		/// <summary>
		/// Returns string representation of current ibex version
		/// </summary>
		public static string Version() { 
			return XVersion.GetVersionNumber();
        }
		#endregion

		//--------------------------------------------------------------
		#region void setRuntimeKey(string full)

		/// <summary>
		/// stores the production license key and then does a check for validation
		/// </summary>
		public static void setRuntimeKey(string full) {
			// The key is stored before any check, so _secret keeps even a rejected or too-short
			// key.
			_secret = full;

            //
            // check for the high 5 pack type of license, disable if present
            // 
            if (_secret != null && _secret.StartsWith("001")) {
				// Thrown before the try block, so this exception propagates to the caller of
				// setRuntimeKey.
				throw new IncorrectEditionKeyException("Cannot use an Ibex standard edition key with professional edition assemblies");
			}

			try {
				// A null or shorter-than-32-character key returns quietly with every flag left as
				// it was, so the library stays unlicensed unless an earlier call validated.
				if (_secret == null) {
					return;
				}
				if (_secret.Length < 32) {
					return;
				}

				//
                // if the key starts with 000 or 
                // has the high 5 key 001, then
				// get the year out of the key, parse it and also parse 
				// the hard coded release date as a double
				// if the hard coded date is after the key date then disable library
				// else if hard coded date is before key date then do nothing
                //
                if (full.StartsWith("000") || full.StartsWith("001")) {

					DateTime dt = DateTime.Today;
                    IFormatProvider f = ByteHelper.NZFormat;

                    // Characters 3–6, 7–8 and 9–10 of the key are joined into yyyy-MM-dd form; the
                    // 32-character check above means those positions always exist.
                    string exact = full.Substring(3, 4) + "-" + full.Substring(7, 2) + "-" + full.Substring(9, 2);
                    dt = DateTime.ParseExact(exact, EXACT_DATE_FORMAT, f);
                    // The build release date constant must use the same yyyy-MM-dd form, or
                    // ParseExact throws.
                    DateTime bldreldate = DateTime.ParseExact(XVersion.BUILD_RELEASE_DATE, EXACT_DATE_FORMAT, f);

					if (dt < bldreldate) {						
						throw new UpgradeRequiredException("Your license allows free upgrades until " + 
							exact + 
							", this version of Ibex was released on " 
							+ XVersion.BUILD_RELEASE_DATE + 
							".  You must upgrade your license to run this version.");						
					}
				} 

				// The key splits at character 32: the first 32 characters supply both the RC4 key
				// and the block to encrypt, and the rest must be the Base64 text of the encrypted
				// block.
				string key1 = _secret.Substring(0, 32);
				string key2 = _secret.Substring(32);
                byte[] key1bytes = new byte[16];
                byte[] key2bytes = new byte[16];
                byte[] inbytes = new byte[_secret.Length - key1bytes.Length - key2bytes.Length];

                // ASCII encoding gives one byte per character, so the 32-character key1 yields 32
                // bytes: bytes 0–15 become the RC4 key and bytes 16–31 the block to encrypt.
                byte[] ascii = System.Text.Encoding.ASCII.GetBytes(key1);

				Array.Copy(ascii, 0, key1bytes, 0, key1bytes.Length);

				if (ascii.Length > 16) {
					Array.Copy(ascii, 16, key2bytes, 0, key2bytes.Length);
				}

				if (ascii.Length > 32) {
					Array.Copy(ascii, 32, inbytes, 0, ascii.Length - 32);
				}

				RC4.rc4_key key = new RC4.rc4_key();
				RC4 rc4 = new RC4();
				rc4.prepare_key(key1bytes, key1bytes.Length, key);
				// encrypt changes key2bytes, which then holds the ciphertext that is
				// Base64-encoded next.
				rc4.encrypt(key2bytes, key2bytes.Length, key);

				// Sixteen bytes encode to 24 Base64 characters ending in "==", so a key that
				// passes has exactly 56 characters; the comparison ignores case.
				string encoded = Convert.ToBase64String(key2bytes, 0, key2bytes.Length);
				bool invalid = string.Compare(encoded, key2, true, System.Globalization.CultureInfo.InvariantCulture) != 0;
                
				if (invalid) {
					throw new IbexException("runtime key is invalid");
				}
                
                
                // These flags are set only when every step above completes; _validated also lets
                // checkLicense return without running InternalGenerator.
                _validated = true;
                _runtimeLicensed = true;
                // The licensed user is the first 16 characters of the key, the same characters
                // that form the RC4 key.
                _licensedUser = _secret.Substring(0, 16);
            } catch (Exception) {
            }
		}
		#endregion

		/// <summary>
		/// Returns "unlicensed" until setRuntimeKey has accepted a key.
		/// </summary>
		internal static string getLicensedUser() {
			if (_licensedUser == null) {
				return "unlicensed";
			}
			return _licensedUser;
		}


        //--------------------------------------------------------------
        #region void checkLicense()

        internal static void checkLicense() {
			// _lock lets only one thread at a time check and run validation; if validate throws,
			// _validated stays false and the next call tries again.
			lock (_lock) {
				if (_validated) {
					return;
				}

				InternalGenerator g = new InternalGenerator();
				g.validate();
				_validated = true;
			}
		}
		#endregion

        //--------------------------------------------------------------
        #region bool getRuntimeLicensed()

        internal static bool getRuntimeLicensed() {
			return _runtimeLicensed;
		}
        #endregion

        //--------------------------------------------------------------
        #region FileStream findLicense()

        /// <summary>
        /// returns an input stream for the license key file, or null if none is found
        /// </summary>
        protected FileStream findLicense() {

            // Locations are tried in a fixed order: the user-set file, this assembly's folder, the
            // calling, entry and executing assembly folders, the current directory, then the
            // system directory. The first existing file is opened read-only and returned, and the
            // caller owns the stream and must close it.
            FileStream fi = null;
            string path = "";

            // Collects a "Label=path" entry for each location checked without success, used only
            // for the log message at the end.
            ExtendedList<object> ignored = new ExtendedList<object>();

            //
            // if the user has specified a file location, make this the most important location
            //
            if (Generator.getLocationWasSetByUser()) {
                path = Generator.getLicenseFileLocation();
                if (path != null) {
                    // The user-set location is written back in lower case, while the file check
                    // below still uses the path as it was before lowering.
                    Generator.setLicenseFileLocation(path.ToLower());
                }

                if (!ignored.Contains(path)) {
                    if (File.Exists(path)) {
                        fi = new FileStream(path, FileMode.Open, FileAccess.Read);
                        return fi;
                    }
                    ignored.push_back("LicenseFileLocation=" + path);
                }
            }

            //
            // look in the location of this assembly
            //
            Assembly a = Assembly.GetAssembly(typeof(OldGenerator));
            string location = null;
            if (a != null) {
                location = a.Location;
                if (location != null) {
                    FileInfo fn = new FileInfo(location);
                    string dir = fn.DirectoryName;
                    // Each assembly-based path joins the directory and Generator.LICENSE with a
                    // backslash and lowers the whole path before checking it.
                    path = dir + "\\" + Generator.LICENSE;
                    path = path.ToLower();

                    if (!ignored.Contains(path)) {
                        if (File.Exists(path)) {
                            fi = new FileStream(path, FileMode.Open, FileAccess.Read);
                            return fi;
                        }
                        ignored.push_back("IbexAssemblyLocation=" + path);
                    }
                }
            }

            //
            // look in the calling assembly location
            //
            a = Assembly.GetCallingAssembly();
            if (a != null) {
                location = a.Location;
                if (location != null) {
                    FileInfo fn = new FileInfo(location);
                    string dir = fn.DirectoryName;
                    path = dir + "\\" + Generator.LICENSE;
                    path = path.ToLower();

                    if (!ignored.Contains(path)) {
                        if (File.Exists(path)) {
                            fi = new FileStream(path, FileMode.Open, FileAccess.Read);
                            return fi;
                        }
                        ignored.push_back("CallingAssemblyLocation=" + path);
                    }
                }
            }

            //
            // look in the entry assembly location
            //
            a = Assembly.GetEntryAssembly();
            if (a != null) {
                location = a.Location;
                if (location != null) {
                    FileInfo fn = new FileInfo(location);
                    string dir = fn.DirectoryName;
                    path = dir + "\\" + Generator.LICENSE;
                    path = path.ToLower();
                    if (!ignored.Contains(path)) {
                        if (File.Exists(path)) {
                            fi = new FileStream(path, FileMode.Open, FileAccess.Read);
                            return fi;
                        }
                        ignored.push_back("EntryAssemblyLocation=" + path);
                    }
                }
            }

            //
            // look in the executing assembly location
            //
            a = Assembly.GetExecutingAssembly();
            if (a != null) {
                location = a.Location;
                if (location != null) {
                    FileInfo fn = new FileInfo(location);
                    string dir = fn.DirectoryName;
                    path = dir + "\\" + Generator.LICENSE;
                    path = path.ToLower();
                    if (!ignored.Contains(path)) {
                        if (File.Exists(path)) {
                            fi = new FileStream(path, FileMode.Open, FileAccess.Read);
                            return fi;
                        }
                        ignored.push_back("ExecutingAssemblyLocation=" + path);
                    }
                }
            }

            //
            // look in the machine current directory
            //
            location = System.Environment.CurrentDirectory;
            // The current and system directory properties already give a directory, so no FileInfo
            // is needed here.
            if (location != null) {
                path = location + "\\" + Generator.LICENSE;
                path = path.ToLower();
                if (!ignored.Contains(path)) {
                    if (File.Exists(path)) {
                        fi = new FileStream(path, FileMode.Open, FileAccess.Read);
                        return fi;
                    }
                    ignored.push_back("Environment.CurrentDirectory=" + path);
                }
            }

            //
            // look in the system directory
            //
            location = System.Environment.SystemDirectory;
            if (location != null) {
                path = location + "\\" + Generator.LICENSE;
                path = path.ToLower();
                if (!ignored.Contains(path)) {
                    if (File.Exists(path)) {
                        fi = new FileStream(path, FileMode.Open, FileAccess.Read);
                        return fi;
                    }
                    ignored.push_back("Environment.SystemDirectory=" + path);
                }
            }

            // fi is always null here because every success returns early, so reaching this point
            // always logs the checked locations and the evaluation-mode notice.
            if (fi == null) {
                System.Text.StringBuilder b = new System.Text.StringBuilder();
                b.Append("checked for production license in these locations: ");
                foreach (string p in ignored) {
                    b.Append(p).Append(" ");
                }
                ibex4.logging.Logger.getLogger().config(b.ToString()).
                    info("production license not found, running in evaluation mode");
            }
            return fi;
        }
        #endregion

        #region instance variables
        /// <summary>
        /// Key state is static and so shared process-wide; setRuntimeKey writes it, while the
        /// getters and checkLicense read it.
        /// </summary>
        protected internal static string _secret = null;
        protected internal static string _licensedUser = null;
        protected internal static bool _validated = false;
        protected internal static bool _runtimeLicensed = false;
        /// <summary>
        /// An empty array used only as the monitor for checkLicense.
        /// </summary>
        protected internal static readonly byte[] _lock = new byte[0];
        /// <summary>
        /// Used for both the key date and XVersion.BUILD_RELEASE_DATE, so the two parse the same
        /// way.
        /// </summary>
        private static string EXACT_DATE_FORMAT = "yyyy-MM-dd";
		#endregion

	} // OldGenerator

}
