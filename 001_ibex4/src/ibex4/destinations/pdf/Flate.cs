/*
 * Compresses and decompresses byte arrays entirely in memory with SharpZipLib's deflate streams.
 * The PDF destination and the image loaders use it to produce data for the FLATEDECODE filter.
 * Each call builds its own MemoryStream and wrapper, so calls share no state except a Deflater
 * that the caller passes in.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace ibex4.destinations.pdf
{
    internal class Flate
    {
        public static byte[] compress(byte[] data)
        {
            MemoryStream temp = new MemoryStream();
            DeflaterOutputStream defl = new DeflaterOutputStream(temp);

            defl.Write(data, 0, data.Length);
            
            // Closing the deflater stream writes the last compressed block. Without it, ToArray
            // would return truncated data.
            defl.Close();
            defl = null;

            byte[] retval = temp.ToArray();
            temp = null;
            return retval;
        }

        public static byte[] compress(Deflater deflater, byte[] data)
        {
            // The caller's Deflater may hold state from an earlier use, so it is reset before each
            // buffer is compressed.
            deflater.Reset();

            MemoryStream temp = new MemoryStream();
            DeflaterOutputStream defl = new DeflaterOutputStream(temp, deflater);

            defl.Write(data, 0, data.Length);

            defl.Close();
            defl = null;
            
            return temp.ToArray();
        }

        public static byte[] uncompress(byte[] data)
        {
            MemoryStream temp = new MemoryStream();
            InflaterInputStream defl = new InflaterInputStream(new MemoryStream(data));

            // First we read the compressed data 
            byte[] buffer = new byte[4096];
            int count;
            // Reads in 4096-byte chunks until Read returns 0, so output of any size collects in
            // temp.
            while ((count = defl.Read(buffer, 0, buffer.Length)) > 0)
                temp.Write(buffer, 0, count);

            // Then, flush the stream (it's optional but i think it's safer to do it)
            defl.Flush();

            // Close it
            defl.Close();

            defl = null;
            return temp.ToArray();
        }
    }
}
