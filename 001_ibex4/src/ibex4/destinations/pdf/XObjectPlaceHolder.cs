/*
 * Holds the name and object number of an XObject and writes an indirect reference to it from that
 * number. The number stays 0 until setNumber is called.
 */
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf
{
	/// <summary>
	/// XObjectPlaceHolder is a place holder for an XObject in a PDF file.
	/// </summary>
	class XObjectPlaceHolder
	{
		private Name name;
		private int number;

		public XObjectPlaceHolder() 
		{
		}

		public bool getObjectWasCreated()
		{
			return (false);
		}

		public FormXObject getObject()
		{
			return null;
		}

		public void setName(string s)
		{
			name = new Name(s);
		}

		public Name getName()
		{
            return name;
		}

        /// <summary>
        /// Writes the stored number, a space, a generation number of 0, then the Bytes.REF token
        /// into the context's output.
        /// </summary>
        public void getReference(RenderingContext rc)
        {
            rc.write(number);
            rc.space();
            rc.write(0);
            rc.write(Bytes.REF);
        }

        public void setNumber(int n)
		{
			number = n;
		}
		
		public int getNumber()
		{
			return number;
		}
	}
}
