/*
 * Converts XSL-FO files, or XML plus an XSL stylesheet, into PDF files through the ibex4
 * FODocument generator, and also offers font listing, XSLT-only transforms, list-file batches and
 * an SVG test. Main makes one pass over the arguments. Most options are stored in static fields,
 * some actions run at once and return, and positional file names and name=value stylesheet
 * parameters are collected. RepeatedMainPDF then copies those statics into a fresh generator's
 * Settings and times a single conversion. Main calls it once per repeat, or once per worker thread
 * through BackgroundPDFCreation, which counts down the shared threads_running field. Because
 * options live in statics, they must be parsed before any conversion starts.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Xml.Xsl;
using System.Data.SqlClient;
using System.Threading;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

using ibex4;
using ibex4.fontdatabase;
using ibex4.logical;
using ibex4.logging;

namespace Ibex
{
	class IbexTester
    {
        /// <summary>
        /// Set by -profile; Main then waits for a key press after all conversions have finished.
        /// </summary>
        static bool _profiling = false;
        /// <summary>
        /// Set by -pause; Main waits for a line of input before exiting, after any profiling pause.
        /// </summary>
        static bool _pauseAtEnd;
        /// <summary>
        /// Cleared by -quiet. When false, RepeatedMainPDF adds no console handler, so messages go
        /// only to a log file if one was named.
        /// </summary>
        static bool _consoleLogging = true;
        /// <summary>
        /// Number of sequential conversions, from -number. A value below 1 runs no conversion,
        /// because the repeat loop's condition fails at once.
        /// </summary>
        static int _repeats = 1;
        /// <summary>
        /// Applied by RepeatedMainPDF only when it sets up logging; -level accepts only info,
        /// warning or severe.
        /// </summary>
        static Level _level = Level.INFO;

        /// <summary>
        /// Copied to Settings.ImageQuality; -quality parses it with Convert.ToInt32 and does no
        /// range check.
        /// </summary>
        static int _quality = 100;

        /// <summary>
        /// Empty by default and always copied into Settings.BaseURI_XML. The document-level URIs
        /// below are applied only when they are non-null.
        /// </summary>
        static string _baseURI_XML = "";
        /// <summary>
        /// Null means not set. When set, RepeatedMainPDF logs it and calls setBaseURI_XML on the
        /// generator itself rather than on Settings.
        /// </summary>
        static string _document_baseURI_XML = null;
        /// <summary>
        /// Null means not set. When set, RepeatedMainPDF logs it and calls setBaseURI_XSL on the
        /// generator.
        /// </summary>
        static string _document_baseURI_XSL = null;
        static string _baseURI_XSL = "";
        /// <summary>
        /// Set by -logfile. When non-null, a FileHandler for this path is added every time
        /// RepeatedMainPDF sets up logging.
        /// </summary>
        static string _logFileName;
        /// <summary>
        /// Set by -xsl. When non-null, the first positional argument is read as XML and transformed
        /// with this stylesheet during generation.
        /// </summary>
        static string _xslFileName;
        static string _listFileName;
        /// <summary>
        /// Set by -streams; input and output are then opened as FileStreams here instead of being
        /// passed to the generator as file names.
        /// </summary>
        static bool _useStreams = false;
        /// <summary>
        /// Passed unchanged to ForcePDFVersion on every conversion; -pdf-version does not validate
        /// it.
        /// </summary>
        static string _pdfVersion = "1.4";
        static string _pdfXVersion = "PDF/X-3:2002";
        static bool _logOverflow = false;
        static bool _OverflowIsVisible = true;
        /// <summary>
        /// Kept as a string and handed to Settings.PageHeight only when non-null.
        /// </summary>
        static string _PageHeight = null;
        static bool _LogXYOfIdentifiedBlocks = false;
        /// <summary>
        /// Kept as a string such as 1.2em. The -line-height-normal option only checks that the
        /// value ends in em.
        /// </summary>
        static string _LineHeightNormal = null;
        /// <summary>
        /// The value -1 leaves the generator's own timeout in place. -webtimeout parses
        /// milliseconds in base 10 and stops the program on a bad number.
        /// </summary>
        static int _WebRequestTimeout = -1;

        static bool _korean_line_wrapping = false;
        
        static bool _linkShowBorders = false;
        /// <summary>
        /// Cleared only when -storepngasjpeg is followed by the exact word false. Any other value
        /// keeps it true but is still consumed.
        /// </summary>
        static bool _ConvertPNGToJPEG = true;

        static bool _DumpStack = false;
        /// <summary>
        /// -noembed clears both embedding and subsetting in Settings, while -nosubset clears only
        /// subsetting.
        /// </summary>
        static bool _EmbedTrueTypeFonts = true;
        static bool _SubsetTrueTypeFonts = true;

        /// <summary>
        /// Set by --hang-test to turn on empty-page detection. _HangTestCount, default 10, becomes
        /// the number of empty pages allowed before the generator raises an exception.
        /// </summary>
        static bool _HangTest = false;
        static int _HangTestCount = 10;

        static bool _DisableWidowsForLinesWithImages = false;

        static bool _StopWhenLayoutFails = false;

        /// <summary>
        /// Set by -hashtable. An -xsl conversion then replaces any name=value parameters with a
        /// one-entry test Hashtable.
        /// </summary>
        static bool _PassHashtableToTransform = false;

        static bool _TIFFAsJPEGNotPNG = false;

        static bool _DisableNegativeLeading = false;

        /// <summary>
        /// Range 0 to 10, enforced by -decimals; for example, 15 becomes 10 and -2 becomes 0.
        /// </summary>
        static int _DecimalsOnRGBColor = 3;

        static bool _DisableBIDI = false;

	    static bool _DisableShaping = false;

        static bool _echoInputFileNames = false;

        /// <summary>
        /// Int32.MaxValue acts as no limit; only other values are copied to Settings.MaxPages.
        /// </summary>
        static int _max_pages = Int32.MaxValue;

        /// <summary>
        /// Any value other than 1 makes Main run conversions of the same input on that many
        /// threads, each with its own copy of the arguments.
        /// </summary>
        static int _thread_count = 1;

        /// <summary>
        /// Read-ahead window given to the generator. -read-ahead only accepts values above 20000,
        /// so the option can raise this default but never lower it.
        /// </summary>
        static int _read_ahead_window_size = 20000; // 20 KB

        /// <summary>
        /// Prints an option summary, with the version taken from a new IbexSettings. It covers a
        /// subset of the options Main parses.
        /// </summary>
        static void usage()
        {
            IbexSettings settings = new IbexSettings();

            System.Console.WriteLine("\nIbex " + settings.Version + " [options] fo-file [pdf-file]");
            System.Console.WriteLine("options:");
            System.Console.WriteLine("\t-transform  xml-file xsl-file fo-file [param=val] [param=val]");
            System.Console.WriteLine();
            System.Console.WriteLine("\t-fonts [pattern]             to list all available fonts ");
            System.Console.WriteLine("\t                             or all those containing 'pattern'");
            System.Console.WriteLine();
            System.Console.WriteLine("\t-baseuri uri                 set Settings.BaseURI_XML");
            System.Console.WriteLine("\t-baseuri-xml uri             set Settings.BaseURI_XML");
            System.Console.WriteLine("\t-baseuri-xsl uri             set Settings.BaseURI_XSL");
            System.Console.WriteLine("\t-level [info|warning|severe] set logging level");
            System.Console.WriteLine("\t-xsl xsl-file                apply xsl translation then create PDF");
            System.Console.WriteLine("\t-logfile                     log errors to named file");
            System.Console.WriteLine("\t-disable-bidi                disable Unicode BIDI algorithm ");
            System.Console.WriteLine("\t                             to improve speed");
            System.Console.WriteLine("\t-webtimeout [value]          set Settings.WebRequestTimeout (ms)");
        }

		static void Main(string[] args)
		{
		    // Console logging is set up at the default level before parsing, so messages logged
		    // while parsing (-read-ahead, -decimals, -current) reach the console. A -level option
		    // only takes effect when RepeatedMainPDF reapplies _level.
		    Logger.getLogger()
                .clearHandlers()
                .setLevel(_level)
                .addHandler(new ConsoleHandler());
            // Positional arguments in order: the input file, then the output PDF.
            ArrayList args_to_pass = new ArrayList(); // to be passed to generator
			// Created on the first name=value argument. It stays null when there are none, and
			// null is then handed to the generator.
			Hashtable xsltArgs = null;

            // With no arguments only usage is printed, and everything else is skipped.
            if (args.Length == 0)
            {
                usage();
            }
			else
			{
			    // Single left-to-right pass: an option that takes a value reads args[i + 1] and
			    // then steps i past it. Options that act and return ignore everything after them,
			    // but options before them have already set the statics.
			    for (int i = 0; i < args.Length; i++)
				{
					// The pattern is optional: whatever argument follows -fonts is used as the
					// pattern, even another option. A null pattern is passed when -fonts is last.
					if ("-fonts".Equals(args[i]))
                    {
                        string pattern = null;
                        if (i + 1 < args.Length)
                        {
                            pattern = args[i + 1];
                        }
                        ListFonts(pattern);
                        return;
				    }

				    if ("-gdi".Equals(args[i]))
                    {
                        gdi();
                        return;
				    }

				    // The count is optional. Only a non-negative integer is consumed; otherwise
				    // the next argument is parsed normally and the count stays at its default.
				    if ("--hang-test".Equals(args[i]))
                    {
                        _HangTest = true;
                        if (i+1<args.Length)
                        {
                            string n = args[i+1];
                            try
                            {
                                int count = Convert.ToInt32(n);
                                if (count >= 0)
                                {
                                    _HangTestCount = count;
                                    System.Console.WriteLine("--hang-test set to " + count);
                                    ++i;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
				    }
				    else 
                    if ("-testaddnamed".Equals(args[i]))
                    {
                        // -testaddnamed ends the program at once without converting anything.
                        return;
				    }
				    else if ("-svg".Equals(args[i]))
                    {
                        // -svg renders the SVG file named next into test.pdf through testSVG and
                        // then ends.
                        testSVG(args[i + 1]);
                        return;
				    }
				    else if ("-transform".Equals(args[i]))
                    {
				       // Exactly three file names must follow -transform: xml, xsl and output.
				       // Anything after them must be name=value pairs, for example title=Report,
				       // which become string stylesheet parameters.
				       Hashtable extensionObjects = new Hashtable();
				        // args.Length < i + 4 means fewer than three arguments follow; for
				        // example, with -transform at index 0, at least four elements are needed.
				        if (args.Length < i + 4)
						{
							usage();
							return;
						}
						// Look for optional XSLT params pass as Hashtable to the transform extension:
						if (args.Length > i + 4)
						{
							for (int yy=i + 4; yy<args.Length; yy++)
							{
								string param = args[yy];
								if (param != null) {
									// A trailing argument without '=' makes the program print
									// usage and end. The split is at the first '=', so a=b=c gives
									// key a and value b=c.
									int eq = param.IndexOf("=");
									if (eq < 0)
									{
										usage();
										return;
									}
									string key = param.Substring(0, eq);
									string val = param.Substring(eq + 1);
									extensionObjects[key] = val;
								}
							}
						}
						// Only the XSLT step runs; no PDF is produced on this path.
						transform(args[i + 1], args[i + 2], args[i + 3], extensionObjects);
						return;
                    }
                    else if ("-quiet".Equals(args[i]))
                    {
                        _consoleLogging = false;
                    }
                    else if ("-hashtable".Equals(args[i]))
                    {
                        _PassHashtableToTransform = true;
                    }
                    else if ("-logoverflow".Equals(args[i]))
                    {
                        _logOverflow = true;
                    }
                    else if ("-disable-widows".Equals(args[i]))
                    {
                        _DisableWidowsForLinesWithImages = true;
                    }
                    else if ("-klw".Equals(args[i]))
                    {
                        _korean_line_wrapping = true;
                    }
                    else if ("-streams".Equals(args[i]))
                    {
                        _useStreams = true;
                    }
                    else if ("-tiff-as-jpeg".Equals(args[i]))
                    {
                        _TIFFAsJPEGNotPNG = true;
                    }
                    else if ("-noembed".Equals(args[i]))
                    {
                        _EmbedTrueTypeFonts = false;
                    }
                    else if ("-nosubset".Equals(args[i]))
                    {
                        _SubsetTrueTypeFonts = false;
                    }
                    else if ("-logxy".Equals(args[i]))
                    {
                        _LogXYOfIdentifiedBlocks = true;
                    }
                    else if ("-force-svg-namespace".Equals(args[i]))
                    {
                    }
                    else if ("-nocache".Equals(args[i]))
                    {
                    }
                    else if ("-noresolve".Equals(args[i]))
                    {
                    }
                    else if ("-disable-negative-leading".Equals(args[i]))
                    {
                        _DisableNegativeLeading = true;
                    }
                    else if ("-echo".Equals(args[i]))
                    {
                        _echoInputFileNames = true;
                    }
                    else if ("-stackdump".Equals(args[i]))
                    {
                        _DumpStack = true;
                    }
                    else if ("-pause".Equals(args[i]))
                    {
                        _pauseAtEnd = true;
                    }
                    else if ("-profile".Equals(args[i]))
                    {
                        _profiling = true;
                    }
                    else if ("-lsb".Equals(args[i]))
                    {
                        _linkShowBorders = true;
                    }
                    else if ("-overflow-is-hidden".Equals(args[i]))
                    {
                        _OverflowIsVisible = false;
                    }
                    else if ("-pngstripalpha".Equals(args[i]))
                    {
                    }
                    else if ("-line-height-normal".Equals(args[i]))
                    {
                        if (i + 1 < args.Length)
                        {
                            string lhn = args[i + 1];
                            // A value not ending in em stops the program with a message instead of
                            // falling back to a default.
                            if (!lhn.EndsWith("em"))
                            {
                                System.Console.WriteLine("-line-height-normal value must end in em");
                                return;
                            }
                            _LineHeightNormal = lhn;
                        }
                        else
                        {
                            usage();
                            return;
                        }
                        i++;
                    }
					else if ("-stop-when-layout-fails".Equals(args[i]) || "--stop-when-layout-fails".Equals(args[i]))
					{
						_StopWhenLayoutFails = true;
					}
                    else
                        if ("-read-ahead".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                string s = args[i + 1];
                                int newWindow = Convert.ToInt32(s);
                                // Values of 20000 or less are ignored but still consumed by the
                                // i++ below.
                                if (newWindow > 20000)
                                {
                                    Logger.getLogger().info("setting read-ahead to " + newWindow);
                                    _read_ahead_window_size = newWindow;
                                }
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }
						else
                        if ("-maxpages".Equals(args[i]) || "-max-pages".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                string s = args[i + 1];
                                // Any integer is accepted here; RepeatedMainPDF forwards it to
                                // Settings unless it equals Int32.MaxValue.
                                _max_pages = Convert.ToInt32(s);
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }
						else
                        if ("-pdf-version".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                _pdfVersion = args[i + 1];
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }
						else
                        if ("-pdfx-version".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                _pdfXVersion = args[i + 1];
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }
						else
                        if ("-mt".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                // Convert.ToInt16 restricts the thread count to the short range
                                // before it widens to the int field.
                                _thread_count = Convert.ToInt16(args[i + 1]);
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }
                        else
                        if ("-decimals".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                string s = args[i + 1];
                                try
                                {
                                    int n = Convert.ToInt32(s);
                                    // Clamp to 0..10, for example 12 gives 10; a non-numeric value
                                    // is caught and leaves the previous setting, but is still
                                    // consumed.
                                    n = Math.Min(10, n);
                                    n = Math.Max(0, n);
                                    _DecimalsOnRGBColor = n;
                                    Logger.getLogger().info("set decimals on RGB color to " + n);
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }

                        else
                        if ("-disable-bidi".Equals(args[i]))
                        {
                            _DisableBIDI = true;
                        }

                        else
                            if ("-disable-shaping".Equals(args[i]))
                            {
                                _DisableShaping = true;
                            }

                            else
                            if ("-webtimeout".Equals(args[i]))
                            {
                                if (i + 1 < args.Length)
                                {
                                    string to = args[i + 1];
                                    try
                                    {
                                        // Parsed as base 10; on failure the exception message is
                                        // printed and Main returns without converting.
                                        _WebRequestTimeout = Convert.ToInt32(to, 10);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex.Message);
                                        return;
                                    }
                                }
                                else
                                {
                                    usage();
                                    return;
                                }
                                i++;
                            }

                            else
                        if ("-number".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                _repeats = Convert.ToInt32(args[i + 1]);
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }

                        else
                        if ("-current".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                string s = args[i + 1];
                                Logger.getLogger().info("setting current directory to " + s);
                                // The working directory changes immediately, so relative names
                                // given later, and the derived output name, resolve against the
                                // new directory.
                                Directory.SetCurrentDirectory(s);
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }

                        else
                        if ("-page-height".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                string s = args[i + 1];
                                _PageHeight = s;
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }

                        else
                        if (("-baseuri".Equals(args[i]) || "-baseuri-xml".Equals(args[i])) || "-base-uri-xml".Equals(args[i]))
                        {
                            // Three spellings set the same field: -baseuri, -baseuri-xml and
                            // -base-uri-xml.
                            if (i + 1 < args.Length)
                            {
                                _baseURI_XML = args[i + 1];
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }
                        else
                        if ("-document-base-uri-xml".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                _document_baseURI_XML = args[i + 1];
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }

                        else
                        if ("-baseuri-xsl".Equals(args[i]) || "-base-uri-xsl".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                _baseURI_XSL = args[i + 1];
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }
                        else
                        if ("-document-base-uri-xsl".Equals(args[i]))
                        {
                            if (i + 1 < args.Length)
                            {
                                _document_baseURI_XSL = args[i + 1];
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }


                        else
                        if ("-quality".Equals(args[i]) )
                        {
                            if (i + 1 < args.Length)
                            {
                                _quality = Convert.ToInt32(args[i+1]);
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }

                        else
                        if ("-storepngasjpeg".Equals(args[i]) )
                        {
                            if (i + 1 < args.Length)
                            {
                                if ("false".Equals(args[i+1]))
                                {
                                    _ConvertPNGToJPEG = false;
                                }
                            }
                            else
                            {
                                usage();
                                return;
                            }
                            i++;
                        }


                    else
						if ("-level".Equals(args[i]))
						{
							if (i + 1 < args.Length)
							{
								string level = args[i + 1];
								// Only the lower-case words info, severe and warning are
								// recognised; anything else prints usage and ends.
								if ("info".Equals(level))
								{
									_level = Level.INFO;
								}
								else if ("severe".Equals(level))
								{
									_level = Level.SEVERE;
								}
								else if ("warning".Equals(level))
								{
									_level = Level.WARNING;
								}
								else
								{
									usage();
									return;
								}
							}
							else
							{
								usage();
								return;
							}
							i++;
						}
						else
							if ("-logfile".Equals(args[i]))
							{
								if (i + 1 < args.Length)
								{
									  _logFileName = args[i + 1];
								}
								else
								{
									usage();
									return;
								
								}
                            i++;
                        }
					else
					if ("-xsl".Equals(args[i]) )
					{
								if (i + 1 < args.Length)
								{
								_xslFileName = args[i + 1];
								}
								else
								{
									usage();
									return;
								
								}
                            i++;
					}
						else
                            if (("-list".Equals(args[i]) ) )
                            {
                                if (i + 1 < args.Length)
                                {
                                    // -list runs every test in the named XML list through
                                    // RepeatedMainPDF and ends. Options given after -list are
                                    // never seen.
                                    _listFileName = args[i + 1];
                                    processListFile(_listFileName);
                                    return;
                                }
                                // -list without a file name prints usage.
                                usage();
                                return;
                            }
                        else
                            if (args[i].StartsWith("-"))
                            {
                                // An unknown option is reported and skipped. A value that followed
                                // it is then parsed as a positional argument or a parameter.
                                System.Console.WriteLine("ignoring invalid argument " + args[i]);
                                
                            }
                            else if (args[i] != null && args[i].IndexOf("=") > -1)
                            {
                                // A non-option containing '=' is a stylesheet parameter for -xsl
                                // conversions, split at the first '='; for example, lang=en sets
                                // lang to en.
                                int eq = args[i].IndexOf('=');
                                string name = args[i].Substring(0, eq);
                                string value = args[i].Substring(eq + 1);
                                if (xsltArgs == null)
                                {
                                    xsltArgs = new Hashtable();
                                }
                                xsltArgs[name] = value;
                            }
                            else
                            {
                                // Anything else is positional: the first is the input and the
                                // second the output PDF.
                                args_to_pass.Add(args[i]);
                            }

					}

            // fix up the args...
            if (args_to_pass.Count == 1)
                {
                    // With only an input name, the output name is derived from it. An existing
                    // .xml or .fo file gets a .pdf beside it, for example docs/report.fo gives
                    // docs/report.pdf. An existing file with another extension gets no output
                    // name, so RepeatedMainPDF prints usage.
                    FileInfo f = new FileInfo((string)args_to_pass[0]);
                    string dir = f.DirectoryName;
                    if (f.Exists)
                    {
                        if (".xml".Equals(f.Extension) || ".fo".Equals(f.Extension))
                        {
                           // Removes the extension from the full path before .pdf is appended.
                           String fname = f.FullName.Substring(0, f.FullName.Length - f.Extension.Length);
                           fname = fname + ".pdf";
                           args_to_pass.Add(fname);
                        }

                    }
                    else
                    {
                        // file doesn't exist, try fo then xml
                        if (f.Extension == "")
                        {
                           // A missing name without an extension is tried as name.fo, and
                           // otherwise becomes name.xml whether or not that exists. For example,
                           // report becomes report.fo if present, else report.xml, with output
                           // report.pdf as a full path.
                           string fname = f.FullName + ".fo";
                           if (!System.IO.File.Exists(fname))
                           {
                               fname = f.FullName + ".xml";
                           }
                           args_to_pass[0] = fname;
                           fname = f.FullName + ".pdf";
                           args_to_pass.Add(fname);
                        }
                    }
                }

            // hack to convert IList into string[]
            string[] args_for_pdf = (string[])args_to_pass.ToArray(typeof(string));

            if (_thread_count == 1)
            {
                long total = 0;
                for (int rr = 0; rr < _repeats; rr++ )
                {
                    // The logo is shown only on the first repeat. Logging is set up on every
                    // repeat, and its handlers are cleared and re-added each time.
                    total += RepeatedMainPDF(args_for_pdf, xsltArgs, rr == 0, true);
                }
				if (_repeats > 1)
				{
					// Integer average; for example, runs totalling 1000 ms over 3 repeats log 333.
					Logger.getLogger().info("average generate ms = " + (total/_repeats));
				}
            }
            else
            {
                ThreadStart[] starters = new ThreadStart[_thread_count];

                for (int tt = 0; tt < _thread_count; tt++ )
                {
                    // Each thread gets its own copy of the array, so renaming one thread's output
                    // leaves the others untouched.
                    string[] args_for_thr = (string[])args_for_pdf.Clone();
                    if (args_for_thr[1] != null)
                    {
                        // An output ending in .pdf gets the thread index before the extension, so
                        // out.pdf becomes out0.pdf, out1.pdf and so on. Other names are shared by
                        // all threads.
                        if (args_for_thr[1].EndsWith(".pdf"))
                        {
                            args_for_thr[1] = args_for_thr[1].Substring(0, args_for_thr[1].Length - 4);
                            args_for_thr[1] += Convert.ToInt16(tt).ToString();
                            args_for_thr[1] += ".pdf";
                        }
                    }

                    // Only thread 0 sets up logging, which clears and replaces the shared logger's
                    // handlers. Stylesheet parameters are not passed to worker threads.
                    BackgroundPDFCreation thr1 = new BackgroundPDFCreation(args_for_thr, tt==0);
                    starters[tt] = new ThreadStart(thr1.execute);
                }

                // The counter is set before any thread starts, so an early finisher cannot bring
                // it to zero while others are still to start.
                threads_running = _thread_count;

                for (int tt = 0; tt < _thread_count; tt++ )
                {
                    Thread starter = new Thread(starters[tt]);
                    starter.Start();
                }

                // Polls every 100 ms until each worker has decremented the counter.
                while (threads_running > 0)
                {
                    Thread.Sleep(100);
                }
            }

			// Pauses after all conversions have finished, so the process stays alive while
			// profiling.
			if (_profiling)
			{
				System.Console.WriteLine("ibex:profiling:creation finished, press any key");
				System.Console.ReadKey(true);
			}

            if (_pauseAtEnd)
            {
                System.Console.WriteLine("press any key to end");
                System.Console.ReadLine();
            }

            } // if > 1 args
        }

        /// <summary>
        /// Runs one conversion with a new generator configured from the static options, with
        /// args[0] as input and args[1] as output. Returns the generation time in milliseconds, or
        /// 0 when usage was printed or an exception was caught.
        /// </summary>
        public static long RepeatedMainPDF(string[] args, Hashtable xsltArgs, bool display_logo, bool setup_logging)
        {
            long millis = 0;

            // The shared logger is reset to INFO on every call. _level is reapplied only when
            // setup_logging is true, so a call without it leaves INFO in force.
            Logger.getLogger().setLevel(Level.INFO);

            FontFinder defaultFamilyManager = null;
            // On Windows the font finder uses its own defaults, and on Linux it also searches
            // /usr/share/fonts/truetype. On any other platform null is passed to the generator.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                defaultFamilyManager = new FontFinder();
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                defaultFamilyManager = new FontFinder();
                defaultFamilyManager.addSearchPath("/usr/share/fonts/truetype");
            }


            FODocument generator = new FODocument(defaultFamilyManager);
            // Maps one font family name to another, so documents naming the first are set in the
            // second.
            generator.setFontAlias("SimSun", "宋体");

            try
            {
                // Handlers are cleared before the file handler and, further down, the console
                // handler are added, so repeated calls do not stack duplicate handlers.
                if (setup_logging)
                {
                    Logger.getLogger()
                        .clearHandlers()
                        .setLevel(_level);
                    if (_logFileName != null)
                    {
                        Logger.getLogger()
                            .addHandler(new FileHandler(_logFileName));
                    }
                }
                // Int32.MaxValue means no -maxpages was given, so the generator's own limit is
                // left alone.
                if (_max_pages != Int32.MaxValue)
                {
                    generator.Settings.MaxPages = _max_pages;
                }
                generator.Settings.LogOverflow = _logOverflow;
                generator.Settings.OverflowIsVisible = _OverflowIsVisible;
                generator.Settings.LogXYOfIdentifiedBlocks = _LogXYOfIdentifiedBlocks;
                generator.Settings.ConvertPNGToJPEG = _ConvertPNGToJPEG;
                generator.Settings.ImageQuality = _quality;
                generator.Settings.TIFFAsJPEGNotPNG = _TIFFAsJPEGNotPNG;
                generator.Settings.DisableNegativeLeading = _DisableNegativeLeading;
                generator.Settings.DecimalsOnRGBColor = _DecimalsOnRGBColor;
                generator.Settings.DisableBIDI = _DisableBIDI;
                generator.Settings.DisableBIDIShaping = _DisableShaping;
                // SuppressStackDump is the inverse of -stackdump, and the catch block below reads
                // it to decide how much of an error to print.
                generator.Settings.SuppressStackDump = !_DumpStack;
                generator.Settings.DisableWidowsForLinesWithImages = _DisableWidowsForLinesWithImages;
                generator.Settings.BaseURI_XML = _baseURI_XML;
                generator.Settings.BaseURI_XSL = _baseURI_XSL;
                generator.Settings.ReadAheadWindow = _read_ahead_window_size;
                generator.Settings.EnableKoreanLineWrapping = _korean_line_wrapping;
                generator.Settings.LinkShowBorders = _linkShowBorders;
				generator.Settings.StopWhenLayoutFails = _StopWhenLayoutFails;
                // Empty-page detection follows --hang-test. The limit is overridden only when the
                // test is on; otherwise the generator keeps its own value.
                generator.Settings.DetectEmptyPages = _HangTest;
                if (_HangTest)
                {
                    generator.Settings.MaxEmptyPagesBeforeException = _HangTestCount;
                }
                // -noembed wins over -nosubset: without embedding, subsetting is turned off too.
                if (!_EmbedTrueTypeFonts)
                {
                    generator.Settings.EmbedTrueTypeFonts = false;
                    generator.Settings.SubsetFonts = false;
                }
                else if (!_SubsetTrueTypeFonts)
                {
                    generator.Settings.SubsetFonts = false;
                }
                // Null and -1 sentinels leave the generator's defaults for these settings
                // untouched.
                if (_LineHeightNormal != null)
                {
                    generator.Settings.LineHeightNormal = _LineHeightNormal;
                }
                if (_PageHeight != null)
                {
                    generator.Settings.PageHeight = _PageHeight;
                }

                if (_WebRequestTimeout != -1)
                {
                    generator.Settings.WebRequestTimeout = _WebRequestTimeout;
                }

                if (_document_baseURI_XML != null)
                {
                    Logger.getLogger().info("set document base uri xml to " + _document_baseURI_XML );
                    generator.setBaseURI_XML(_document_baseURI_XML);
                }

                if (_document_baseURI_XSL != null)
                {
                    Logger.getLogger().info("set document base uri xsl to " + _document_baseURI_XSL );
                    generator.setBaseURI_XSL(_document_baseURI_XSL);
                }

                if (setup_logging)
                {
                    // The console handler is added after the file handler, and only when -quiet
                    // was not given.
                    if (_consoleLogging)
                    {
                        Logger.getLogger()
                            .addHandler(new ConsoleHandler());
                    }
                }

                if (display_logo)
                {
                    Logger.getLogger().always("Ibex " + generator.Settings.Version + " Pro running...");
                }
                // The PDF and PDF/X versions are applied on every call, using the defaults when no
                // option changed them.
                generator.ForcePDFVersion(_pdfVersion);
                generator.Settings.PDFX_VERSION = _pdfXVersion;

                if (generator.Settings.DisableBIDI)
                {
                    Logger.getLogger().info("BIDI is disabled");
                }

                // This check comes after configuration, so a missing output name prints usage and
                // returns 0 without converting.
                if (args.Length < 2)
                {
                    usage();
                    return millis;
                }

                // Timing starts here, so the result covers generation and file I/O only, not font
                // discovery or settings.
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                if (_xslFileName != null)
                {
                    if (_echoInputFileNames)
                    {
                        Logger.getLogger().always(args[0] + "(" + _xslFileName + ")->" + args[1]);
                    }
                    else
                    {
                        Logger.getLogger().info(args[0] + "(" + _xslFileName + ")->" + args[1]);
                    }
                    // All three streams are closed by the using blocks even if generate throws;
                    // FileMode.Create truncates any existing output.
                    using (Stream xml = new FileStream(args[0], FileMode.Open, FileAccess.Read))
                    using (Stream xsl = new FileStream(_xslFileName, FileMode.Open, FileAccess.Read))
                    using (Stream o = new FileStream(args[1], FileMode.Create, FileAccess.Write))
                    {
                        // The test Hashtable replaces any name=value parameters collected by Main
                        // for this call.
                        if (_PassHashtableToTransform)
                        {
                            // generate with a test Hashtable in place of xsltArgs
                            xsltArgs = new Hashtable();
                            xsltArgs.Add("key1", "value1");
                            generator.generate(xml, xsl, o, true, xsltArgs);
                        }
                        else
                        {
                            generator.generate(xml, xsl, o, true, xsltArgs);
                        }
                    }
                }
                else
                {
                    if (_echoInputFileNames)
                    {
                        Logger.getLogger().always(args[0] + "->" + args[1]);
                    }
                    else
                    {
                        Logger.getLogger().info(args[0] + "->" + args[1]);
                    }
                    // -streams opens both files here and closes them after generation; otherwise
                    // the generator receives the file names.
                    if (_useStreams)
                    {
                        Stream i = new FileStream(args[0], FileMode.Open, FileAccess.Read);
                        Stream o = new FileStream(args[1], FileMode.Create, FileAccess.Write);
                        using (i)
                        using (o)
                        {
                            generator.generate(i, o);
                        }
                    }
                    else
                    {
                        generator.generate(args[0], args[1]);
                    }

                }

                // Only reached when generation did not throw. After an exception, millis stays 0
                // and that 0 is added to the repeat total.
                millis = watch.ElapsedMilliseconds;

                // A completed but failed layout is reported, and the elapsed time is still
                // returned.
                if (generator.getLayoutFailed())
                {
                    Console.WriteLine("Layout failed, check PDF for overflowing elements");
                }
            } catch ( Exception e ) 
            {
                // By default only the exception message is printed; -stackdump prints the whole
                // exception, including the stack trace.
                if (generator.Settings.SuppressStackDump)
                {    
                    Console.WriteLine(e.Message);
                }
                else
                {
                    Console.WriteLine(e);
                }
            }
            return millis;
        }

        /// <summary>
        /// Lists available fonts to the console, filtered by pattern; a null pattern lists all of
        /// them. On Linux the same extra TrueType directory as in RepeatedMainPDF is searched.
        /// </summary>
        static void ListFonts(string pattern)
        {
            FontFinder finder = new FontFinder();
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                finder.addSearchPath("/usr/share/fonts/truetype");
            }
            FontDatabaseLister lister = new FontDatabaseLister(System.Console.Out, finder);
            lister.WriteListTo(pattern);
        }

        /// <summary>
        /// Carries one thread's argument array and logging flag, so execute can run as a
        /// parameterless ThreadStart.
        /// </summary>
        internal class BackgroundPDFCreation
        {
            string [] _args;
            bool _setup_logging;

            public BackgroundPDFCreation(string [] args, bool setup_logging)
            {
                _args = args;
                _setup_logging = setup_logging;
            }

			public void execute()
            {
                // Always shows the logo and passes no stylesheet parameters. Exceptions are caught
                // inside RepeatedMainPDF, so the decrement still runs and Main's wait loop can
                // finish.
                IbexTester.RepeatedMainPDF(_args, null, true, _setup_logging);
				Interlocked.Decrement(ref IbexTester.threads_running);
            }
        }

   		/// <summary>
   		/// Number of worker threads not yet finished. It is public and static so the nested class
   		/// can decrement it with Interlocked while Main polls it.
   		/// </summary>
   		public static long threads_running = 0;

        /// <summary>
        /// Runs a hierarchical FOR XML EXPLICIT query over customers, their orders and order
        /// details, and returns an empty string. The connection is closed in the finally block
        /// whether the query succeeds or throws.
        /// </summary>
        public string RetrieveRowsWithDataTable()
        {

            // Integrated Security=SSPI signs in with the current Windows account to a server on
            // the local machine.
            string connectionString = "server=(local);Integrated Security=SSPI;database=northwind";
            SqlConnection nwindConn = null;

            try
            {
                nwindConn = new SqlConnection(connectionString);
                StringBuilder txt = new StringBuilder();
                // Three UNION ALL levels fill the Tag and Parent columns that FOR XML EXPLICIT
                // nests by: 1 customers, 2 orders, 3 order details. Ordering by customer id and
                // then order id keeps each parent row directly ahead of its children.
                txt.Append("SELECT 1             as Tag, ")
                    .Append("NULL          as Parent,")
                    .Append("C.CustomerID  as [Customer!1!cid],")
                    .Append("C.ContactName as [Customer!1!name],")
                    .Append("NULL          as [Order!2!id],")
                    .Append("NULL          as [Order!2!date],")
                    .Append("NULL          as [OrderDetail!3!id!id],")
                    .Append("NULL          as [OrderDetail!3!pid!idref] ")
                    .Append("FROM Customers C ")
                    .Append("UNION ALL ")
                    .Append("SELECT 2 as Tag, ")
                    .Append("1 as Parent, ")
                    .Append("C.CustomerID, ")
                    .Append("NULL, O.OrderID, O.OrderDate, NULL, NULL ")
                    .Append("FROM Customers C, Orders O ")
                    .Append("WHERE C.CustomerID = O.CustomerID ")
                    .Append("UNION ALL ")
                    .Append("SELECT 3 as Tag, ")
                    .Append("2 as Parent, ")
                    .Append("C.CustomerID, NULL, O.OrderID, NULL, OD.OrderID, OD.ProductID ")
                    .Append("FROM Customers C, Orders O, [Order Details] OD ")
                    .Append("WHERE C.CustomerID = O.CustomerID ")
                    .Append("AND O.OrderID = OD.OrderID ")
                    .Append("ORDER BY [Customer!1!cid], [Order!2!id] ")
                    .Append("FOR XML EXPLICIT ");
                SqlCommand nwindCmd = new SqlCommand(txt.ToString(), nwindConn);
                nwindCmd.CommandType = CommandType.Text;
                nwindConn.Open();
                // ExecuteXmlReader requires the connection opened just above.
                XmlReader reader = nwindCmd.ExecuteXmlReader();
                return "";
            }
            finally
            {
                if (nwindConn != null) nwindConn.Close();
            }
        }

        /// <summary>
        /// Copies the rest of a stream into a new MemoryStream in 100000-byte chunks until Read
        /// returns 0. The copy is rewound so the caller reads it from the start; the source stream
        /// is left open.
        /// </summary>
        private static MemoryStream getBytesFromStream(Stream stream)
        {
            MemoryStream target = new MemoryStream();

            int bufferSize = 100000;
            byte[] ResultByte = new byte[bufferSize];

            int nByte = 0;
            nByte = stream.Read(ResultByte, 0, bufferSize);

            while (nByte > 0)
            {
                target.Write(ResultByte, 0, nByte);
                nByte = stream.Read(ResultByte, 0, bufferSize);
            }

            // Without this rewind, a reader of the result would start at the end and see no data.
            target.Position = 0;

            return target;
        }


        /// <summary>
        /// Builds a PDF for each test in an XML list file. Each test element's file attribute is a
        /// base name, so file a gives a.fo to a.pdf. The logo is shown only for the first test.
        /// </summary>
        public static void processListFile(string listFileName)
        {
            try
            {
                // for each test entry in the file, create file.pdf from file.fo
                
                XmlDocument doc = new XmlDocument();
                doc.Load(listFileName);
                Logger.getLogger().info("loaded list from " + listFileName);
                // Matches test elements under any tests/all path in the document.
                XmlNodeList res2 = doc.SelectNodes("//tests/all/test");
                bool display_logo = true;
                foreach (XmlNode test in res2)
                {
                    XmlAttribute fileAttr = test.Attributes["file"];
                    // A test without a file attribute throws here, and the outer catch logs the
                    // message and ends the remaining tests. A conversion error does not end them,
                    // because RepeatedMainPDF catches its own exceptions.
                    string file = fileAttr.InnerText;
                    string[] args = new string[] { file + ".fo", file + ".pdf" };
                    RepeatedMainPDF(args, null, display_logo, true);
                    display_logo = false;

                }
            }
            catch (Exception e)
            {
                Logger.getLogger().info(e.Message);
            }
        }


        /// <summary>
        /// Runs an XSLT transform from xmlFile to foFile without producing a PDF. String values in
        /// args become stylesheet parameters in the empty namespace, and any other value becomes an
        /// extension object under its key.
        /// </summary>
        static void transform(string xmlFile, string xslFile, string foFile, Hashtable args)
        {
               Logger.getLogger().info("doing XSLT transform(2.0)");
                    try
                    {
                        XslCompiledTransform o = new XslCompiledTransform();
						XsltArgumentList xargs = new XsltArgumentList();
						if (args != null && args.Count > 0)
						{
							foreach (DictionaryEntry pair in args)
							{
								// The ?. keeps a null key from failing while the parameter is
								// logged.
								Logger.getLogger().info("  " + pair.Key?.ToString() + "=" + pair.Value);
								if (pair.Value is string)
								{
									xargs.AddParam((string)pair.Key, "", (string)pair.Value);
								}
								else
								{
									xargs.AddExtensionObject((string)pair.Key, pair.Value);
								}
							}
						}
                        XmlResolver resolver = new XmlUrlResolver();
                        // The two true arguments enable the document() function and embedded
                        // script in the stylesheet.
                        XsltSettings xslSettings = new XsltSettings(true, true);
						XmlReaderSettings readerSettings = new XmlReaderSettings();
						// DTDs are parsed, and entity expansion is capped at 10,000,000
						// characters, for both the stylesheet and the input.
						readerSettings.DtdProcessing = DtdProcessing.Parse;
						readerSettings.MaxCharactersFromEntities = 10000000L;
                        Stream stream1 = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
                        // Passing xslFile as the base URI lets relative imports and includes in
                        // the stylesheet resolve through the URL resolver.
                        XmlReader reader1 = XmlReader.Create(stream1, readerSettings, xslFile);
                        o.Load(reader1, xslSettings, resolver);
                        FileStream result = new FileStream(foFile, FileMode.Create, FileAccess.Write);
                        XmlDocument input = new XmlDocument();
						XmlReaderSettings x = new XmlReaderSettings();
						x.MaxCharactersFromEntities = 10000000L;
						x.DtdProcessing = DtdProcessing.Parse;
						using (XmlReader reader = XmlReader.Create(new FileStream(xmlFile, FileMode.Open, FileAccess.Read), x))
						{
							// The whole input is loaded into an XmlDocument and then fed to the
							// transform through an XmlNodeReader.
							input.Load(reader);
						}
                        // The writer uses the stylesheet's own output settings, such as method and
                        // encoding.
                        using (XmlWriter writer = XmlWriter.Create(result, o.OutputSettings))
                            o.Transform(new XmlNodeReader(input), xargs, writer, resolver);
                        Logger.getLogger().info("XSLT transform completed");
                    }
                    catch (Exception t)
                    {
                        // A failure anywhere in loading or transforming is logged as severe with
                        // the exception, and nothing is rethrown.
                        Logger.getLogger().severe("XSLT Transformation failed.", t);

                    }
            }


        /// <summary>
        /// Pairs a lookup key with raw image bytes for registration with the generator.
        /// </summary>
        private class Image
        {
            public string Key;
            public byte[] Bytes;
        }

        /// <summary>
        /// Reads a whole file into a byte array in 1024-byte chunks, stopping when Read returns 0.
        /// </summary>
        private static byte [] loadImageFromDisk(string file_name)
        {
            FileStream i = new FileStream(file_name, FileMode.Open, FileAccess.Read);
            MemoryStream o = new MemoryStream();
            byte[] b = new byte[1024];

            while (true)
            {
                int len = i.Read(b, 0, b.Length);
                if (len == 0)
                {
                    break;
                }
                o.Write(b, 0, len);
            }
            return o.ToArray();
        }

        /// <summary>
        /// Loads test.fo, registers the bytes of test.svg under the key graph, and points the src
        /// of every external-graphic at that key through a data URL before rendering test.pdf from
        /// the modified DOM.
        /// </summary>
        static void testAddNamedImage()
        {
            Image image = new Image();
            image.Key = "graph";
            image.Bytes = loadImageFromDisk("test.svg");

            FODocument generator = new FODocument();
            XslCompiledTransform t = new XslCompiledTransform();
            using (MemoryStream o = new MemoryStream())
            {
                XmlDocument dom = new XmlDocument();
                dom.Load("test.fo");
                System.Console.WriteLine("loaded test.fo");
                // Only elements in the XSL-FO namespace are matched, whatever prefix they use.
                XmlNodeList external_graphics = dom.GetElementsByTagName("external-graphic", "http://www.w3.org/1999/XSL/Format");
                foreach (XmlNode element in external_graphics)
                {
                    System.Console.WriteLine("found a external-graphic element");
                    // The same key and bytes are registered again for each matching element.
                    generator.addNamedImage(image.Key, image.Bytes);
                    string was = element.Attributes["src"].Value;
                    // The src becomes url(data:application/ibex-image,graph), which refers to the
                    // image registered under that key instead of a file.
                    element.Attributes["src"].Value = "url(data:application/ibex-image," + image.Key + ")";
                    System.Console.WriteLine("was                                 " + was);
                    System.Console.WriteLine("updated external-graphic element to " + element.Attributes["src"].Value);
                }
                FileInfo target = new FileInfo("test.pdf");
                FileStream pdfStream = target.Create();
                using (MemoryStream foStream = new MemoryStream())
                {
                    // The edited DOM is saved into memory so the generator reads the changed
                    // document rather than the file on disk.
                    dom.Save(foStream);
                    generator.generate(foStream, pdfStream, true);
                }
            }
        }

        /// <summary>
        /// Has no body; the -gdi option calls it and then Main returns without converting.
        /// </summary>
        static void gdi()
        {
        }

        /// <summary>
        /// Wraps one SVG file in a minimal XSL-FO document and renders it to test.pdf in the
        /// working directory. The page is 210mm by 297mm with 1.5cm margins, and a single bordered
        /// block holds an external-graphic whose src is the given file name.
        /// </summary>
        static void testSVG(string svg_file_name)
        {
            StringBuilder foSource = new StringBuilder();
            foSource
                .Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>")
                .Append("<fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\" xmlns:ibex=\"http://www.xmlpdf.com/2003/ibex/Format\">")
                .Append("<fo:layout-master-set>")
                .Append("<fo:simple-page-master master-name=\"page\" margin=\"1.5cm\" page-height=\"297mm\" page-width=\"210mm\">")
                .Append("<fo:region-body region-name=\"body\" margin=\"1cm\" font=\"10pt courier\"/>")
                .Append("</fo:simple-page-master></fo:layout-master-set>")
                .Append("<fo:page-sequence master-reference=\"page\" ><fo:flow flow-name=\"body\">")
                .Append("<fo:block space-before=\"6pt\" border=\"1pt solid silver\"><fo:external-graphic src=\"url(")
                .Append(svg_file_name)
                .Append(")\"/></fo:block></fo:flow></fo:page-sequence></fo:root>");

            MemoryStream xmlSource = new MemoryStream();
            StreamWriter xmlWriter = new StreamWriter(xmlSource);
            xmlWriter.Write(foSource.ToString());
            // Flushing and rewinding are needed so the generator reads the whole document from the
            // start of the stream.
            xmlWriter.Flush();
            xmlSource.Position = 0;

            FODocument generator = new FODocument();
            generator.generate(xmlSource, new FileStream("test.pdf", FileMode.Create, FileAccess.Write));

            Logger.getLogger().info("generated test.pdf including " + svg_file_name);

        }
    }
}
