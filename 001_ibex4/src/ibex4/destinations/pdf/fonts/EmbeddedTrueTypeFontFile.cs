using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.fonts;
using ibex4.fonts.truetype.tables;
using ibex4.logging;
using ibex4.utils.helpers;
using System;
using System.IO;

namespace ibex4.destinations.pdf.fonts {
	class EmbeddedTrueTypeFontFile : EmbeddedFontFile {

		/**
		Subsets the file
		
		@param file TTFileInMemory representing the file to embed
		@param mappings The mappings of Ibex Page Descriptor style GIDs
		used on a given PDFPage
		*/
		public void subset(TTFileInMemory file,Mappings mappings) {

			TTFileInMemory output=new TTFileInMemory();
			Subsetter ss=new Subsetter();
			int ret=ss.subset(file,output,mappings);

			setTrimmedData(output.getData(),ret);
			setTrimmed(true);
		}

        /// <summary>
        /// Embeds the whole font unchanged. The mappings are not consulted, and the trimmed length
        /// is the full file length.
        /// </summary>
        public void nosubset(TTFileInMemory file, Mappings mappings) {
            byte[] output = file.getData();
            int ret = output.Length;

			setTrimmedData(output, output.Length);
			setTrimmed(true);
        }

		/**
		Trims the file to only bytes needed to represent
		'loca', 'glyf', 'hmtx', 'maxp', 'cvt ', 'prep', 'fpgm', 'head', 'hhea', and 'cmap' tables
		
		N.B.: the documentation of the PDF spec is inaccurate on the 'maxp' and 'hmtx' tables
		@param file TTFileInMemory representing the TrueType font to embed
		*/
		public void trim(TTFileInMemory file) {

			ExtendedList<String> tableNeeded=new ExtendedList<String>();
			tableNeeded.Add("head");
			tableNeeded.Add("hhea");
			tableNeeded.Add("loca");
			tableNeeded.Add("maxp");
			tableNeeded.Add("glyf");
			tableNeeded.Add("hmtx");
			tableNeeded.Add("cmap");

			// fpgm, cvt and prep are optional, so they are listed only when the source font has
			// them; the seven tables above are always listed.
			TableDirectoryEntry tmp=file.getTableDirectoryEntry("fpgm");

			if(tmp != null) {
				tableNeeded.Add("fpgm");
			}
			tmp=file.getTableDirectoryEntry("cvt ");

			if(tmp != null) {
				tableNeeded.Add("cvt ");
			}

			tmp=file.getTableDirectoryEntry("prep");

			if(tmp != null) {
				tableNeeded.Add("prep");
			}

			String[] stringsOfNeededTables=tableNeeded.ToArray();

			try {
				MemoryStream header=new MemoryStream();
				MemoryStream info=new MemoryStream();


				//version
				header.Write(_rawData,0,4);
				//numTables
				short numTables=(short)stringsOfNeededTables.Length;
				writeShort(header,numTables);

				short l2 = (short)(numTables < 8 ? 2 : 3); // log2 of the largest power of 2 <= numTables (7 to 10 tables)

				//entrySelector
				short entrySelector=(short)((1 << l2)*16);
				writeShort(header,entrySelector);

				//search range
				short searchRange = l2;
				writeShort(header,searchRange);

				//rangeShift
				short rangeShift=(short)((numTables*16)-entrySelector);
				writeShort(header,rangeShift);
				header.Flush();


				// Table data starts after the 12-byte header plus one 16-byte directory entry per
				// table; for example, 10 tables give 12 + 160 = 172.
				int offset=((int)header.Length)+(numTables*16);

				int top;
				top=offset;

				for(int i=0;i<stringsOfNeededTables.Length;i++) {
					ByteHelper.write(header, stringsOfNeededTables[i]);
					tmp=file.getTableDirectoryEntry(stringsOfNeededTables[i]);

					// A missing table ends the trim after logging it, so the trimmed data and
					// trimmed flag are never set.
					if(tmp == null) {
						Logger l=Logger.getLogger();
						l.severe("cannot find table in '"+stringsOfNeededTables[i]+"' in TrueType font file");
						return;
					}

			
					//checksum
					writeLong(header,tmp.getChecksum());
					//offset
					writeLong(header,top);
					//length
					writeLong(header,tmp.getLength());
					top+=tmp.getLength();
					info.Write(_rawData, tmp.getOffsetOfTable(), tmp.getLength());
				}
				header.Flush();
				info.Flush();

				// The raw data is released here, so a second trim on the same instance has nothing
				// to copy from.
				_rawData=null;
					
				MemoryStream total=new MemoryStream();//current stream
				ByteHelper.write(total, header.ToArray());//prepend the header
				ByteHelper.write(total, info.ToArray());//append the info
				total.Flush();

				Byte[]ba = total.ToArray();
				setTrimmedData(ba, ba.Length);


				total=null;
				header=null;
				info=null;
				setTrimmed(true);
			}
			catch(Exception e) {
				Logger.getLogger().severe(e.Message,e);
    			throw new IbexException(e);
			}
		}

		/// <summary>
		/// Length1 is always the uncompressed font length. When compressed, Length is the
		/// compressed size and a FlateDecode filter is declared.
		/// </summary>
		protected override void addLengthEntries(bool trimmed) {
            if (!trimmed) {
				addEntry(Names.LENGTH,  new PrimitiveInteger(_rawData.Length));
				addEntry(Names.LENGTH1, new PrimitiveInteger(_rawData.Length));
			} else {
			    if (_compressed) {
				    addEntry(Names.LENGTH,new PrimitiveInteger(_compressedData.Length));
				    addEntry(Names.LENGTH1,new PrimitiveInteger(_uncompressedLength));
				    addEntry(Names.FILTER,Names.FLATEDECODE);
			    } else {
				    addEntry(Names.LENGTH, new PrimitiveInteger(_trimmedData.Length));
				    addEntry(Names.LENGTH1,new PrimitiveInteger(_trimmedData.Length));
			    }
            }
		}

		public override Name getPDFNameKey() {
			return Names.FONTFILE2;
		}
	}
}
