using ibex4.fonts;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.renderer;
using System;
namespace ibex4.fontdatabase
{
    /**
     * Locates the fonts available on this machine. Further paths to search for fonts
     * can be added before it is initialised.
     */
    public class FontFinder
    {
        #region Variables

        /** Whether or not this font finder has been initialised.
         */
        bool m_initialised = false;
        /** A database of which fonts are located where on this PC.
         */
        FontDatabase m_db = null;
        /** Just an internal list of paths to look for fonts in.
         */
        ExtendedList<string> m_paths = new ExtendedList<string>();

        #endregion

        /** Returns the font database. */
        internal FontDatabase getDB()
        {
            return m_db;
        }

        /** Initialises the font finder to look in the search paths, plus the registry. */
        internal void init()
        {
            // Repeat calls return at once, so search paths added after the first call are never
            // searched.
            if (m_initialised) return;
            m_db = new FontDatabase();
            m_db.LoadBuiltins();
            m_initialised = true;

            // The Windows fonts folder is used only when no path was added, so an added path
            // replaces it rather than joining it.
            if (m_paths.empty())
            {
                m_paths.Add("c:\\windows\\fonts");	// default for windows (well .NET under windows)
            }
            m_db.LoadFontsFromSearchPaths(m_paths);
            m_db.LoadType1FontDataFromRegistry();
            m_db.LoadDefaultSubstitutions();
        }

        /** Adds a path in which the font finder will search for fonts.
 *	@param path - The path to search within.
 * @since this method was introduced for Beta 3.2.
 */
        public void addSearchPath(String path)
        {
            Logger logger = Logger.getLogger();
            logger.info("Added font search path " + path);
            m_paths.Add(path);
        }

    }
}
