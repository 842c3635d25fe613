/*
 * Represents a PDF font descriptor dictionary in which each setter adds one entry, with an
 * optional link to an embedded font program. render gives the descriptor, and the embedded file
 * when TrueType embedding is on, their object numbers. It then links the file under the key that
 * file reports and returns both as rendered objects, descriptor first.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.destinations.pdf.fonts {
    /**
    * FontDescriptor is a mandatory part of the creation
    * of a font.
    */
	class FontDescriptor:PDFDictionary {
		private EmbeddedFontFile _embeddedFile;

        /// <summary>
        /// A number of 0 means the descriptor is not yet numbered, and render assigns one.
        /// </summary>
        public FontDescriptor():base(0) {
		    addEntry(Names.TYPE, Names.FONTDESCRIPTOR);
        }

		public FontDescriptor(int _number):base(_number) {
			addEntry(Names.TYPE, Names.FONTDESCRIPTOR);
        }

		public void setAscent(int n) {
			addEntry(new Name("Ascent"),
				new PrimitiveInteger(n));
        }

		public void setDescent(int n) {
			addEntry(Names.DESCENT,new PrimitiveInteger(n));
        }

		public void setFontName(Name s) {
            // A null name is written as 'unknown', so a FontName entry is still added.
            if (s == null) {
                s = new Name("unknown");
            }
			addEntry(Names.FONTNAME,s);
		}

		public void setCapHeight(int n) {
			addEntry(Names.CAPHEIGHT,new PrimitiveInteger(n));
		}
		public void setBBox(int[] values) {
			addEntry(Names.NAME_FONTBBOX,new PrimitiveArrayOfInts(values));
		}
		public void setItalicAngle(float d) {
			addEntry(Names.NAME_ITALICANGLE, new PrimitiveInteger(d));
		}
		public void setFlags(int n) {
			addEntry(Names.FLAGS, new PrimitiveInteger(n));
		}
		public void setStemV(int n) {
			addEntry(Names.NAME_STEMV, new PrimitiveInteger(n));
		}
		public void setFontFile(EmbeddedFontFile file) {
			_embeddedFile = file;
		}

		public ExtendedList<object> render(RenderingContext rc) {
            ExtendedList<object> retval=new ExtendedList<object>();

            if (getNumber() == 0) {
                setNumber(rc.getNext());
            }

			// Without EmbedTrueTypeFonts, the file given to setFontFile is neither referenced nor
			// rendered.
			if (rc.Settings.EmbedTrueTypeFonts) {
				if (_embeddedFile != null && _embeddedFile.getNumber() == 0) {
					_embeddedFile.setNumber(rc.getNext());
				}
				if (_embeddedFile != null) {
					addEntry(_embeddedFile.getPDFNameKey(), new IndirectReference(_embeddedFile));
				}
			}
            retval.Add(new RenderedObject(rc,this));
			if (rc.Settings.EmbedTrueTypeFonts) {
				if(_embeddedFile != null) {
					retval.Add(new RenderedObject(rc,_embeddedFile));
				}
			}
			return retval;
		}
	}
}
