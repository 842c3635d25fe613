/*
 * Keeps a map from lowercase font names to four-style lists (roman, bold, italic, bold italic) and
 * picks one entry for a requested name, weight and style. The lists are filled from builtin fonts,
 * from .ttf and .ttc files found under search paths, and from Type 1 fonts listed in the Windows
 * registry. The file scan runs in parallel, so every write to the map goes through one lock.
 * Substitutions copy an existing name's list to an alias, so they only work once the target font
 * is loaded. getBestMatch falls back to the nearest style, can flag fake bold, and stores some
 * fallbacks back into the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using ibex4.collections;
using ibex4.constants;
using ibex4.fonts;
using ibex4.fonts.truetype.tables;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils.helpers;
using Microsoft.Win32;

namespace ibex4.fontdatabase
{
	class FontDatabase
	{
		/// <summary>
		/// The NT registry paths are the defaults; getRegistryKey swaps in the two Windows 98 paths
		/// on platforms other than Win32NT.
		/// </summary>
		private static string WIN_NT_TRUETYPE_FONTS_IN_REGISTRY = "software\\microsoft\\windows nt\\currentversion\\fonts";
		private static string WIN_NT_TYPE1_FONTS_IN_REGISTRY = "software\\microsoft\\windows nt\\currentversion\\type 1 installer\\type 1 fonts";
        private static string WIN_98_TRUETYPE_FONTS_IN_REGISTRY = "software\\microsoft\\windows\\currentversion\\fonts";
        private static string WIN_98_TYPE1_FONTS_IN_REGISTRY = "software\\microsoft\\windows\\currentversion\\type 1 installer\\type 1 fonts";
        private static string WIN_NT_SYSTEM_DIR = "system32"; 
        private static string WIN_98_SYSTEM_DIR = "system"; 
		/// <summary>
		/// Keys are lowercase because every lookup and insert lowercases the name first;
		/// setFontSubstitution can give several keys the same list.
		/// </summary>
		private ExtendedMap<string, FontList> m_fonts = new ExtendedMap<string, FontList>();
		/// <summary>
		/// The empty array serves only as the lock object; it guards the map writes in
		/// LoadBuiltins, setFontSubstitution and AddFont, including those from the parallel
		/// TrueType scan.
		/// </summary>
		private byte[] m_lock = { };
		/// <summary>
		/// The separator as a one-character string, so it works with EndsWith and with string
		/// concatenation.
		/// </summary>
		private string DirectorySeparatorChar = new string(Path.DirectorySeparatorChar, 1);
		internal FontDatabase()
		{
		}
		/// <summary>
		/// An alias is stored only if its target is already in the map, so call this after loading;
		/// for example "monospace" gets the "courier" list only after LoadBuiltins has run.
		/// </summary>
		internal void LoadDefaultSubstitutions()
		{
			setFontSubstitution("serif", "times new roman");
			setFontSubstitution("sans-serif", "arial");
			setFontSubstitution("microsoft sans serif", "arial");
			setFontSubstitution("cursive", "times new roman");
			setFontSubstitution("fantasy", "times new roman");
			setFontSubstitution("monospace", "courier");
			setFontSubstitution("tex gyre bonum regular", "tex gyre bonum");
		}
		/// <summary>
		/// Registers five builtin families. zapfdingbats and symbol get only a roman entry, so
		/// getBestMatch answers every style for them from that roman entry.
		/// </summary>
		internal void LoadBuiltins()
		{
			lock (m_lock)
			{
				FontList fl = new FontList();
				fl.roman = new FontDatabaseEntry(ibex4.fonts.FontFactory.TIMES, font_type.builtin);
				fl.bold = new FontDatabaseEntry(ibex4.fonts.FontFactory.TIMESBOLD, font_type.builtin);
				fl.italic = new FontDatabaseEntry(ibex4.fonts.FontFactory.TIMESITALIC, font_type.builtin);
				fl.bolditalic = new FontDatabaseEntry(ibex4.fonts.FontFactory.TIMESBOLDITALIC, font_type.builtin);
				// A later AddFont whose name is "times" updates this list rather than replacing
				// it, and overwrites the slot that matches its style.
				m_fonts["times"] = (fl);
				fl = new FontList();
				fl.roman = new FontDatabaseEntry(ibex4.fonts.FontFactory.HELVETICA, font_type.builtin);
				fl.bold = new FontDatabaseEntry(ibex4.fonts.FontFactory.HELVETICABOLD, font_type.builtin);
				fl.italic = new FontDatabaseEntry(ibex4.fonts.FontFactory.HELVETICAITALIC, font_type.builtin);
				fl.bolditalic = new FontDatabaseEntry(ibex4.fonts.FontFactory.HELVETICABOLDITALIC, font_type.builtin);
				m_fonts["helvetica"] = (fl);
				fl = new FontList();
				fl.roman = new FontDatabaseEntry(ibex4.fonts.FontFactory.COURIER, font_type.builtin);
				fl.bold = new FontDatabaseEntry(ibex4.fonts.FontFactory.COURIERBOLD, font_type.builtin);
				fl.italic = new FontDatabaseEntry(ibex4.fonts.FontFactory.COURIERITALIC, font_type.builtin);
				fl.bolditalic = new FontDatabaseEntry(ibex4.fonts.FontFactory.COURIERBOLDITALIC, font_type.builtin);
				m_fonts["courier"] = (fl);
				fl = new FontList();
				fl.roman = new FontDatabaseEntry(ibex4.fonts.FontFactory.ZAPF, font_type.builtin);
				m_fonts["zapfdingbats"] = (fl);
				fl = new FontList();
				fl.roman = new FontDatabaseEntry(ibex4.fonts.FontFactory.SYMBOL, font_type.builtin);
				m_fonts["symbol"] = (fl);
			}
		}
		public ExtendedMap<string, FontList> getAll()
		{
			return m_fonts;
		}
		/// <summary>
		/// For example, wanting bold italic Arial and getting plain bold logs: cannot find exact
		/// match for font "Arial+bold+italic" using "Arial+bold+normal".
		/// </summary>
		private void reportMismatch(string fontName, bool wantedBold, bool wantedItalic, bool satisfiedBold, bool satisfiedItalic)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("cannot find exact match for font \"").Append(fontName);
			if (wantedBold)
			{
				sb.Append("+bold");
			}
			else
			{
				sb.Append("+normal");
			}
			if (wantedItalic)
			{
				sb.Append("+italic");
			}
			else
			{
				sb.Append("+normal");
			}
			sb.Append("\"");
			sb.Append(" using \"").Append(fontName);
			if (satisfiedBold)
			{
				sb.Append("+bold");
			}
			else
			{
				sb.Append("+normal");
			}
			if (satisfiedItalic)
			{
				sb.Append("+italic");
			}
			else
			{
				sb.Append("+normal");
			}
			sb.Append("\"");
			Logger.getLogger().info(sb.ToString());
		}
		public FontDatabaseMatchResult getBestMatch(string font_name, string font_weight, string font_style)
		{
			if (font_name == null)
			{
				return null;
			}
			// Only the name is lowercased; weight and style below are compared exactly as given.
			FontList fl = m_fonts[font_name.ToLower()];
			if (fl == null)
			{
				Logger.getLogger().warning("no match for font name '" + font_name + "'");
				return null;
			}
			// Only these five strings count as bold, compared case-sensitively; "600", "normal",
			// "Bold" and null all give false.
			bool wantedBold = "bold".Equals(font_weight) || "bolder".Equals(font_weight) || "900".Equals(font_weight) || "800".Equals(font_weight) || "700".Equals(font_weight);
			FontDatabaseMatchResult ret = new FontDatabaseMatchResult();
			bool wantedItalic = "italic".Equals(font_style) || "oblique".Equals(font_style);
			// Bold italic tries bold italic, then italic with fake bold, then plain bold without
			// italic, then roman with fake bold.
			if (wantedBold && wantedItalic)
			{
				if (fl.bolditalic != null)
				{
					ret.entry = fl.bolditalic;
				}
				else if (fl.italic != null)
				{
					ret.entry = fl.italic;
					ret.useFakeBold = true;
				}
				else if (fl.bold != null)
				{
					reportMismatch(font_name, wantedBold, wantedItalic, true, false);
					ret.entry = fl.bold;
					// Writing the fallback into the list means later bold-italic requests for this
					// family take the first branch and log nothing.
					fl.bolditalic = fl.bold;
				}
				else
				{
					ret.entry = fl.roman;
					ret.useFakeBold = true;
					reportMismatch(font_name, wantedBold, wantedItalic, false, false);
				}
			}
			else
			{
				// Bold alone prefers a true bold face, then roman with fake bold, and only then a
				// face that also carries italic.
				if (wantedBold)
				{
					if (fl.bold != null)
					{
						ret.entry = fl.bold;
					}
					else if (fl.roman != null)
					{
						ret.entry = fl.roman;
						ret.useFakeBold = true;
					}
					else if (fl.bolditalic != null)
					{
						reportMismatch(font_name, wantedBold, wantedItalic, true, true);
						ret.entry = fl.bolditalic;
						fl.bold = fl.bolditalic;
					}
					else if (fl.italic != null)
					{
						reportMismatch(font_name, wantedBold, wantedItalic, false, true);
						ret.entry = fl.italic;
						fl.bold = fl.italic;
					}
					else
					{
						return null;
					}
				}
				else if (wantedItalic)
				{
					if (fl.italic != null)
					{
						ret.entry = fl.italic;
					}
					else if (fl.bolditalic != null)
					{
						reportMismatch(font_name, wantedBold, wantedItalic, true, true);
						ret.entry = fl.bolditalic;
						fl.italic = fl.bolditalic;
					}
					else if (fl.roman != null)
					{
						reportMismatch(font_name, wantedBold, wantedItalic, false, false);
						ret.entry = fl.roman;
						fl.italic = fl.roman;
					}
					else if (fl.bold != null)
					{
						reportMismatch(font_name, wantedBold, wantedItalic, true, false);
						ret.entry = fl.bold;
						fl.italic = fl.bold;
					}
					else
					{
						return null;
					}
				}
				else
				{
					// With neither bold nor italic wanted, roman is returned with no fallback.
					ret.entry = fl.roman;
				}
			}
			return ret;
		}
		/// <summary>
		/// Both names are lowercased; if fontName is not loaded, nothing is stored and no message
		/// is logged.
		/// </summary>
		public void setFontSubstitution(string xmlName, string fontName)
		{
			lock (m_lock)
			{
				FontList fl = m_fonts[fontName.ToLower()];
				if (fl != null)
				{
					m_fonts[xmlName.ToLower()] = fl;
				}
			}
		}
		/// <summary>
		/// Counts the items by enumerating the whole sequence once.
		/// </summary>
		internal int LenOfEnumerable(System.Collections.IEnumerable i)
		{
			int j = 0;
			foreach (object k in i)
			{
				j++;
			}
			return j;
		}
		// RecursivelyFindFonts
		internal void RecursivelyFindFonts(string path, string extension, ExtendedList<string> fontFiles)
		{
			// EnumerateFiles is lazy, so if it throws partway (for example on a folder that cannot
			// be read), the exception is swallowed and the names already added stay in the list.
			try
			{
				if (Directory.Exists(path))
				{
					var ACollection = Directory.EnumerateFiles(path, extension, SearchOption.AllDirectories);
					foreach (string fileName in ACollection)
					{
						// The prefix test is case-sensitive, so it matches only this exact casing
						// of the folder name.
						if (fileName.StartsWith("c:\\windows\\fonts\\Deleted"))
						{
							// SKIP IT
						}
						else
							fontFiles.Add(fileName);
					}
				}
				else if (File.Exists(path))
				{
					// A path that names a file is added whatever its extension; the caller runs
					// this once for *.ttf and once for *.ttc, so such a file is listed and loaded
					// twice.
					fontFiles.Add(path);
				}
			}
			catch( Exception )
			{
				 
			}
 		 
		}

		// LoadFontsFromSearchPaths
		internal void LoadFontsFromSearchPaths(ExtendedList<string> paths)
		{
			if (paths.empty())
			{
				Logger.getLogger().info("No font search paths specified");
				return;
			}

			// step one, get an extended list of file names for TTF or TTC files

			ExtendedList<string> fontFiles = new ExtendedList<string>();
			foreach (string path in paths)
			{
				RecursivelyFindFonts(path, "*.ttf", fontFiles);
				RecursivelyFindFonts(path, "*.ttc", fontFiles);
			}

			// step two, open each file, move its specifications into the database
			Stopwatch sw = new Stopwatch();
			sw.Start();
			// Each file is read independently; the only shared state is the map, reached through
			// AddFont's lock, so the order in which files finish decides which of two same-named,
			// same-style entries is kept.
			Parallel.ForEach(fontFiles, (path) =>
			{
				if (path.ToLower().EndsWith("ttc"))
				{
					try
					{
						TTFileInMemory tt = new TTFileInMemory();
						tt.Load(new RenderingContext(), path);
						tt.readTTCCollectionTable();
						long ce = tt.GetCollectionSize();
						// Collection faces are read with indices 1 through the collection size
						// inclusive, while a plain .ttf is read with index 0; the index is stored
						// on the entry.
						for (int i = 1; i <= ce; i++)
						{
							TTFFileReader ff = new TTFFileReader();
							FontHeader head = ff.LoadNameTableOnly(new RenderingContext(), path, i);
							if (head != null)
							{
								MakeEntriesForOneTTFFromTTForTTC2(head, path, i);
							}
						}

					}
					catch (Exception e)
					{
						// A failure part way through a collection skips the remaining faces of
						// that file but not other files.
						Logger.getLogger().info("problem loading font from \"" + path + "\" " + e.Message);
						// ignore it
					}
				}
				else
				{
					TTFFileReader ff = new TTFFileReader();
					FontHeader head = ff.LoadNameTableOnly(new RenderingContext(), path, 0);
					if (head != null)
					{
						MakeEntriesForOneTTFFromTTForTTC2(head, path, 0);
					}
				}
			});
			sw.Stop();
		}
		/// <summary>
		/// Makes one entry for the primary name and one for each additional name, all sharing the
		/// file, index and the bold/italic bits from the header.
		/// </summary>
		private void MakeEntriesForOneTTFFromTTForTTC2(FontHeader header, string file_name, int index_in_ttc_file)
		{
			if (header.fontName == null)
				return;
			if (file_name == null || file_name == "")
				return;
			List<string> names = new List<string>();
			names.Add(header.fontName);
			if( header.additionalFontNames != null && header.additionalFontNames.Count > 0 )
			{
				names.AddRange(header.additionalFontNames);
			}
			foreach( string name in names )
			{
				FontDatabaseEntry entry = new FontDatabaseEntry(font_type.truetype);
				entry.name = name.ToLower().Trim();
				entry.truetype_collection_index = index_in_ttc_file;
				entry.bold = header.bold();
				entry.italic_or_oblique = header.italic();
				entry.filename = file_name;
				// The test depends only on the file name, so a file whose path contains
				// "mapsym.ttf" yields no entries at all.
				if( file_name.ToLower().IndexOf( "mapsym.ttf") > -1 )
				{
					continue;
				}
				AddFont(entry);
			}
		}

		internal void Junk()
		{
			CultureInfo ci = CultureInfo.CurrentCulture;
			RegistryKey hklm = Registry.LocalMachine;
		}
		private int positionOfBold(string name)
		{
			return name.IndexOf("bold");
		}
		/// <summary>
		/// For example, "C:\Windows\System32" becomes "c:\windows\" after lowercasing and removing
		/// "system32"; the %WinDir% fallback "C:\Windows" becomes "c:\windows" and then gets the
		/// separator appended.
		/// </summary>
		private string getWindowsDir()
		{
			string dir = null;
			try
			{
				dir = Environment.GetFolderPath(Environment.SpecialFolder.System);
			}
			catch (Exception)
			{
				// possibly in partial security environment so don't have permission
				// try something else
				dir = Environment.ExpandEnvironmentVariables("%WinDir%");
			}
			// SYSTEM ON WIN 98/95:
			//       SysFolder         =  C:\WINDOWS\SYSTEM
			//       System            =  C:\WINDOWS\SYSTEM 
			// SYSTEM32 ON WIN NT/2K:
			//       SysFolder         =  C:\WINNT\system32
			//       System            =  C:\WINNT\system32        
			if (dir != null)
			{
				dir = dir.ToLower();
				if (dir.EndsWith(WIN_NT_SYSTEM_DIR))
				{
					dir = dir.Substring(0, dir.Length - WIN_NT_SYSTEM_DIR.Length);
				}
				else
				{
					if (dir.EndsWith(WIN_98_SYSTEM_DIR))
					{
						dir = dir.Substring(0, dir.Length - WIN_98_SYSTEM_DIR.Length);
					}
				}
				// The trailing separator lets callers append "fonts" and a file name directly.
				if (!dir.EndsWith(DirectorySeparatorChar))
				{
					dir += DirectorySeparatorChar;
				}
			}
			return dir;
		}
		private int positionOfItalic(string name)
		{
			return name.IndexOf("italic");
		}
		/// <summary>
		/// On Win32NT condFine stays false, so the NT key is kept; on any other platform all three
		/// version branches set it, so the Windows 98 key is used and logged.
		/// </summary>
		private string getRegistryKey(bool truetype)
		{
			string key = WIN_NT_TRUETYPE_FONTS_IN_REGISTRY;
			if (!truetype)
			{
				key = WIN_NT_TYPE1_FONTS_IN_REGISTRY;
			}
			int winMajor = System.Environment.OSVersion.Version.Major;
			int winMinor = System.Environment.OSVersion.Version.Minor;
			bool condFine = false;
			if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				if (winMajor > 4)
				{
					// NT Windows 2000/XP/Vista
				}
				else if (winMajor == 5 && winMinor == 0)
				{
				}
			}
			else
			{
				if (winMajor > 4 || winMajor == 4 && winMinor >= 90)
				{
					// Me 4.90
					condFine = true;
				}
				else if (winMajor == 4 && winMinor >= 10 && winMinor < 90)
				{
					// 98 4.10
					condFine = true;
				}
				else
				{
					// older versions
					condFine = true;
				}
			}
			if (condFine)
			{
				if (truetype)
				{
					key = WIN_98_TRUETYPE_FONTS_IN_REGISTRY;
				}
				else
				{
					key = WIN_98_TYPE1_FONTS_IN_REGISTRY;
				}
				Logger.getLogger().info("loading fonts from " + key);
			}
			return key;
		}
		private int positionOfOblique(string name)
		{
			return name.IndexOf("oblique");
		}
		private int positionOfRoman(string name)
		{
			return name.IndexOf("roman");
		}
		/// <summary>
		/// Derives the family name and style from each registry value name. For example "Helvetica
		/// Bold Italic" becomes "helvetica bold italic", then "helvetica  italic" with bold set,
		/// then "helvetica" with italic set after trimming.
		/// </summary>
		internal void LoadType1FontDataFromRegistry()
		{
			CultureInfo ci = CultureInfo.CurrentCulture;
			string lang = ci.TwoLetterISOLanguageName;
			if (!"en".Equals(lang))
			{
			}
			RegistryKey hklm = Registry.LocalMachine;
			string key = getRegistryKey(false);
			// Where there is no registry or no such key, nothing is loaded.
			RegistryKey fonts = hklm != null ? hklm.OpenSubKey(key, false) : null; // no registry off Windows
			if (fonts == null)
			{
				return;
			}
			string[] names = fonts.GetValueNames();
			string windowsDir = getWindowsDir();
			foreach (string fontName in names)
			{
				string value = fontName;
				FontDatabaseEntry entry = new FontDatabaseEntry(font_type.type1);
				// first isolate bold/roman/italic/oblique
				entry.name = value.ToLower();
				string attribute = "bold";
				int p = positionOfBold(entry.name);
				if (p > -1)
				{
					// it's 'bold' in the name, BUT
					// does the position of "bold" suggest that it is truly a 'bold' designation,
					// i.e. (by position) does it have a char before it: space or dash
					bool condFine = true;
					// A "bold" preceded by a letter stays part of the name; in "kobold" it starts
					// at index 2 after 'o', so the name is kept and bold stays false.
					if (p > 1)
					{
						if ((entry.name[p - 1] != ' ') && (entry.name[p - 1] != '-'))
						{
							condFine = false;
						}
					}
					if (condFine)
					{
						// Replace removes every occurrence of the word, not just the one that was
						// checked.
						entry.name = entry.name.Replace(attribute, "");
						entry.bold = true;
					}
				}
				attribute = "italic";
				p = positionOfItalic(entry.name);
				if (p > -1)
				{
					entry.name = entry.name.Replace(attribute, "");
					entry.italic_or_oblique = true;
				}
				attribute = "oblique";
				p = positionOfOblique(entry.name);
				if (p > -1)
				{
					entry.name = entry.name.Replace(attribute, "");
					entry.italic_or_oblique = true;
				}
				entry.name = entry.name.Trim();
				// "times new roman" is exempt, since removing "roman" would turn it into "times
				// new"; "times roman" becomes "times".
				if (!entry.name.StartsWith("times new roman"))
				{
					attribute = "roman";
					p = positionOfRoman(entry.name);
					if (p > -1)
					{
						entry.name = entry.name.Replace(attribute, "");
					}
				}
				if (entry.name != null)
				{
					entry.name = entry.name.Replace("  ", " ").Trim();
				}
				object regValue = fonts.GetValue(fontName);
				// Only multi-string registry values are used; any other value type is logged and
				// skipped.
				if (!(regValue is string[]))
				{
					Logger.getLogger().info("did not load Type 1 font details from key " + key + "\\" + fontName + " entry is not a string[]");
					continue;
				}
				string[] definitions = (string[])regValue;
				string pfb = null;
				string pfm = null;
				// If several .pfb or .pfm names are listed, the last of each wins.
				foreach (string file in definitions)
				{
					if (file != null)
					{
						if (file.ToLower().EndsWith(".pfb"))
						{
							pfb = file;
						}
						else if (file.ToLower().EndsWith(".pfm"))
						{
							pfm = file;
						}
					}
				}
				if (pfb == null || pfm == null)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append("cannot find pfb and pfm file name for font " + fontName + " from (");
					foreach (string definition in definitions)
					{
						sb.Append(" ").Append(definition);
					}
					sb.Append(")");
					Logger.getLogger().info(sb.ToString());
					continue;
				}
				// relative file names are under the fonts folder of the windows dir


				string wd = windowsDir;
				if (wd == null)
				{
					Logger.getLogger().severe("GetFolderPath returned null for System folder");
					continue;
				}
				string pathToPfb = wd;
				string pathToPfm = wd;
				// A name with a drive letter, such as "d:\f\a.pfb", is used as is; "a.pfb" becomes
				// "c:\windows\fonts\a.pfb".
				if (pfb.Length > 2 && (pfb[1] == ':'))
				{
					pathToPfb = pfb;
				}
				else
				{
					pathToPfb = pathToPfb + "fonts" + DirectorySeparatorChar + pfb;
				}
				if (pfm.Length > 2 && (pfm[1] == ':'))
				{
					pathToPfm = pfm;
				}
				else
				{
					pathToPfm = pathToPfm + "fonts" + DirectorySeparatorChar + pfm;
				}

				// The entry is added only when both files exist, because it records both paths.
				if (File.Exists(pathToPfb) && File.Exists(pathToPfm))
				{
					entry.filename = pathToPfb;
					entry.filename_pfm = pathToPfm;
					if (entry.name != null)
					{
						entry.name = entry.name.Trim();
					}
					AddFont(entry);
				}
				else
				{
					Logger.getLogger().warning("failed to find font file named in registry '" + windowsDir + "'");
				}
			}
		}
		/// <summary>
		/// A new list takes its first entry as roman whatever its style, so a family seen only in
		/// bold also serves roman requests with that bold face until a plain entry arrives and
		/// replaces it; a later entry of the same style replaces the earlier one.
		/// </summary>
		public void AddFont(FontDatabaseEntry entry)
		{
			if (StringHelper.empty(entry.name))
			{
				return;
			}
			lock (m_lock)
			{
				FontList fl = m_fonts[entry.name];
				if (fl == null)
				{
					fl = new FontList();
					m_fonts[entry.name] = fl;
					fl.roman = entry;
				}
				if (entry.bold && entry.italic_or_oblique)
				{
					fl.bolditalic = entry;
				}
				else if (entry.bold)
				{
					fl.bold = entry;
				}
				else if (entry.italic_or_oblique)
				{
					fl.italic = entry;
				}
				else
				{
					fl.roman = entry;
				}
			}
		}
	}
}
