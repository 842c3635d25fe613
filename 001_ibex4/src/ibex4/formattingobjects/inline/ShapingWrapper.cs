/*
 * Loads an optional shaping assembly at run time and forwards paragraph text to its Shape method
 * through reflection. The first call to Shape searches the file locations from IOHelper for the
 * DLL and records whether it loaded. On success it builds one shaping.ParagraphShaper through its
 * parameterless constructor and finds a Shape method taking two strings, a StringBuilder and an
 * ArrayList. The instance and method are cached on the wrapper, and once shaping is marked
 * unavailable Shape returns false without further work.
 */
using System;
using System.Linq;
using System.Text;
using ibex4.constants;
using System.Collections;
using System.IO;
using System.Reflection;
using ibex4.logging;
using ibex4.utils.helpers;
using ibex4.collections;

namespace ibex4.formattingobjects.inline
{
    class ShapingWrapper
    {
        /// <summary>
        /// Three-state flag: dunno means loading has not been tried yet, so the first Shape call
        /// triggers loadShaping; yes and no record its outcome.
        /// </summary>
        private installed _ibexShapingInstalled = installed.dunno;
        /// <summary>
        /// Static, so an assembly loaded by one wrapper is visible to every wrapper, while the flag
        /// above belongs to each instance.
        /// </summary>
        private static Assembly _shapingAssembly;
        private static byte[] _lock = new byte[0];

        private object _impl;
        private MethodInfo _methodInfo;

        public bool Shape(eBaseEmbeddingLevel enbeddingLevel, string fontName, StringBuilder text, ArrayList indexes)
        {
            if (_ibexShapingInstalled == installed.dunno)
            {
                // loadShaping writes the static assembly field, so concurrent first calls are
                // serialized on the shared lock.
                lock (_lock)
                {
                    loadShaping();
                }
            }

            if (_ibexShapingInstalled == installed.no)
                return false;

            // The shaper instance and method are resolved once and then reused; any failure here
            // disables shaping for this wrapper and returns false.
            if (_impl == null)
            {
                try
                {

                    Version ver = _shapingAssembly.GetName().Version;
                    Type type = _shapingAssembly.GetType("shaping.ParagraphShaper", true, true);

                    Type[] Arguments = new Type[] { };
                    ConstructorInfo ctor = type.GetConstructor(Arguments);

                    object[] Parameters = new object[] { };
                    _impl = ctor.Invoke(Parameters);

                    Type[] TheArguments = new Type[] { typeof(string), typeof(string), typeof(StringBuilder), typeof(ArrayList) };
                    _methodInfo = _impl.GetType().GetMethod("Shape", TheArguments);
                }
                catch (Exception e)
                {
                    Logger.getLogger().warning(e.GetType().Name + " finding method implementation in IbexShaping, shaping will be disabled", e);
                    _ibexShapingInstalled = installed.no;
                    return false;
                }
            
            }

            // If no Shape method has that exact signature, shaping is marked unavailable and the
            // call throws instead of returning false.
            if (_methodInfo == null)
            {
                _ibexShapingInstalled = installed.no;
                throw new Exception("Cannot locate Shape() method in IbexShaping, shaping will be disabled");
            }

            if (_methodInfo != null)
            {
                try
                {



                    // rightToLeft maps to the direction string RTL and every other embedding level
                    // maps to LTR.
                    string paragraphDir = "LTR";
                    if (enbeddingLevel == eBaseEmbeddingLevel.rightToLeft)
                        paragraphDir = "RTL";

                    ArrayList arr = new ArrayList();
                    foreach (object o in indexes)
                    {
                        arr.Add(o);
                    }


                    // The invoke's return value is discarded, so any shaping result can come back
                    // only through the passed text and indexes objects.
                    Object[] Arguments = new Object[] { paragraphDir, fontName, text, indexes };
                    _methodInfo.Invoke(_impl, Arguments);
                }
                catch (Exception e)
                {
                    // An exception from the shaper is only logged, so the method still returns
                    // true.
                    Logger.getLogger().warning(e.GetType().Name + " executing method implementation in IbexShaping, shaping will be disabled", e);
                }
            }

            return true;
        }

        private void loadShaping()
        {
            string DLLNAME = "ibexshaping40.dll";

            

            Logger.getLogger().info("DLLNAME =" + DLLNAME);


            Logger.getLogger().info("some characters require shaping, trying to dynamically load " + DLLNAME);
            // Set to no before searching, so a missing file or a failed load leaves shaping
            // disabled and later calls skip the search; only a successful LoadFrom sets yes.
            _ibexShapingInstalled = installed.no;


            ExtendedList<object> locs = IOHelper.fileLocations();
            string shaping_file = null;
            if (locs != null)
            {
                // Locations are tried in order and the first one holding the DLL wins; the path is
                // joined with a backslash, and an error at any single location is ignored.
                foreach (string baseLoc in locs)
                {
                    try
                    {

                        string dt = baseLoc + "\\" + DLLNAME;
                        Logger.getLogger().info("looking for optional " + DLLNAME + " in " + baseLoc);
                        if (File.Exists(dt))
                        {
                            Logger.getLogger().info("found file " + dt);
                            shaping_file = dt;
                            break;
                        }
                    }
                    catch { }
                }
            }

            if (shaping_file == null)
            {
                Logger.getLogger().info("Failed to load optional " + DLLNAME + " assembly");
                return;
            }

            try
            {
                _shapingAssembly = Assembly.LoadFrom(shaping_file);
                _ibexShapingInstalled = installed.yes;
                Logger.getLogger().info("Loaded optional shaping assemblies ok");
            }
            catch (FileNotFoundException f)
            {
                Logger.getLogger().info("Failed to load optional assembly from " + shaping_file + " [" + f.Message + "]");
            }
            catch (Exception e)
            {
                Logger.getLogger().info("Failed to load optional assembly from " + shaping_file + " [" + e.Message + "]");
            }

        }
    }
}
