using ibex4.destinations.pdf;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.io
{
	/// <summary>
	/// CachingStream is a strem which is used to cache physical difense 
	/// after a logical page has been layed out with all appropriate links
	/// to things on physical (instanciated) later pages.
	///
	/// At the end of the document, all known physical pages are built,
	/// and these caches are then played back, filling in known locations on
	/// physical pages.
	/// </summary>
	class CachingStream
	{
        System.IO.Stream _impl;
        string _file_name;

        /// <summary>
        /// Closes and nulls _impl, so a second call does nothing. The file name is kept for
        /// OpenInputStream.
        /// </summary>
        public void CloseOutputStream()
        {
            if (_impl != null)
            {
                _impl.Close();
                _impl = null;
            }
        }

		public void OpenInputStream()
		{
            // Needs the name set by OpenForWritingAndAssignName. Close the output first so
            // everything written is in the file.
            _impl = new System.IO.FileStream(_file_name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		}

		public void OpenForWritingAndAssignName(string file_name)
		{
			_file_name = file_name;
            // FileMode.Create truncates any existing file with this name.
            _impl = new System.IO.FileStream(_file_name, System.IO.FileMode.Create, System.IO.FileAccess.Write);
		}

        public void CloseAllStreams()
        {
            CloseOutputStream();
        }

        public System.IO.Stream getImpl()
        {
            return _impl;
        }
    }
}
