using System;
using System.IO;
using System.Text;

namespace ibex4.io
{
    /// <summary>
    /// Wrapper class for  FileStream and BinaryWriter classes.
    /// </summary>
    class IntermediateFormatWriter
    {
        /// <summary>
        /// Positions come from this stream. BufferedStream counts bytes still held in its buffer,
        /// so offsets match the final file.
        /// </summary>
        private Stream _impl;
        private BinaryWriter _writer;

        /// <summary>
        /// Creates the file.
        /// </summary>
        public IntermediateFormatWriter(String file_name)
        {
            // FileMode.Create truncates any existing file of the same name.
            _impl = new BufferedStream(new FileStream(file_name, FileMode.Create, FileAccess.Write) );
            _writer = new BinaryWriter(_impl, Encoding.UTF8);
        }


        /// <summary>
        /// Writes an integer.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void writeInt(int value)
        {
            // Writes four bytes, little-endian.
            _writer.Write(value);
        }

        /// <summary>
        /// Writes a string with its length before.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void writeString(String value)
        {
            // BinaryWriter prefixes the UTF-8 bytes with their length as a 7-bit encoded integer.
            // For example, "abc" takes four bytes: one length byte and three data bytes.
            _writer.Write(value);
        }

        /// <summary>
        /// Flushes the file's buffer.
        /// </summary>
        public void flush()
        {
            if (_writer != null)
            {
                _writer.Flush();
            }
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void close()
        {
            // Closing the writer also closes _impl, so the second Close does nothing.
            _writer.Close();
            _impl.Close();
        }

        /// <summary>
        /// Gets the current position in this file
        /// </summary>
        public long getCurrentPosition()
        {
            /*
             * get position of file pointer, i.e. the next write
             * location; Seek with an offset of 0 from current position
             * should do this.  
             */
            return _impl.Seek(0, SeekOrigin.Current);
        }
    }
}
