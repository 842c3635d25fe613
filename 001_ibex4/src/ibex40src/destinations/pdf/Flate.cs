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
            
            defl.Close();
            defl = null;

            byte[] retval = temp.ToArray();
            temp = null;
            return retval;
        }

        public static byte[] compress(Deflater deflater, byte[] data)
        {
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
            DeflaterOutputStream defl = new DeflaterOutputStream(temp);

            // First we write the compressed data 
            defl.Write(data, 0, data.Length);

            // Then, flush the OutputStream (it's optional but i think it's safer to do it)
            defl.Flush();

            // Close it
            defl.Close();

            defl = null;
            return temp.ToArray();
        }
    }
}
