using ibex4.constants;
using ibex4.destinations.pdf.primitives;
using ibex4.fonts;
using System;

namespace ibex4.destinations.pdf.fonts
{
    internal /*private*/ class EmbeddedType1FontFile
    : EmbeddedFontFile
    {
        private Type1FileInMemory _file = null;

        /// <summary>
        /// The whole font program is treated as the trimmed data and compressed straight away, so
        /// the stream is written Flate-compressed.
        /// </summary>
        public void nosubset(Type1FileInMemory file)
        {
            _file = file;
            byte[] rez = file.getFontData();
            setTrimmedData(rez, rez.Length);
            setTrimmed(true);
            compress();
        }

        protected override void addLengthEntries(Boolean trimmed)
        {
            // https://old.pdfa.org/wp-content/uploads/2011/08/pdfreference16.pdf

            if (!trimmed)
            {
                addEntry(Names.LENGTH, new PrimitiveInteger(_rawData.Length));
            }
            else
            {
                // /Length must be the byte count of the stream actually written, so these branches
                // mirror the ones in writeAsPDF.
                if (_compressed)
                {

                    addEntry(Names.LENGTH, new PrimitiveInteger(_compressedData.Length));
                    addEntry(Names.FILTER, Names.FLATEDECODE);
                }
                else
                {
                    addEntry(Names.LENGTH, new PrimitiveInteger(_trimmedData.Length));
                }
            }

            // For a Type 1 font, these keys are as follows:
            // • Length1 is the length of the cleartext portion of the embedded font program
            // • Length2 is the length of the encrypted portion of the embedded font program
            // • Length3 is the length of the fixed-content portion of the embedded font program
            if (_file != null)
            {
                // These entries are only present once nosubset has supplied the file. They give
                // the sizes of the font program's parts, not the stream length.
                addEntry(Names.LENGTH1, new PrimitiveInteger(_file.getLength1()));
                addEntry(Names.LENGTH2, new PrimitiveInteger(_file.getLength2()));
                addEntry(Names.LENGTH3, new PrimitiveInteger(_file.getLength3()));
            }
        }

        public override Name getPDFNameKey()
        {
            return Names.FONTFILE;
        }
    }

}
