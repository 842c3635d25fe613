/*
 * Builds a PDF name tree dictionary mapping names to dictionaries that each hold an array under D.
 * Adding the same name twice replaces the earlier entry. makePDFObjects numbers and queues those
 * dictionaries before the tree itself, and writeAsPDF then lists name and reference pairs as the
 * Names array.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.primitives;
using ibex4.logical;
using ibex4.renderer;
using ibex4.formattingobjects;

namespace ibex4.destinations.pdf
{
    using DocumentBase = ibex4.logical.DocumentBase;

	internal class PDFNameTree : PDFDictionary
	{
		private SortedExtendedMap<string, PDFDictionary> m_names;
		private PrimitiveArrayExpandable pairs_;
		private DocumentBase document_;

		public PDFNameTree(DocumentBase doc) : base(0)
		{
			document_ = doc;
		}

		public void makePDFObjects(RenderingContext rc, ExtendedList<object> objs)
		{
			if (!SortedExtendedMap<string, PDFDictionary>.empty(m_names))
			{
				foreach (var o in m_names)
				{
					PDFDictionary d = o.Value;
					// Each destination dictionary needs an object number before an
					// IndirectReference to it is written.
					d.setNumberIfZero(rc.getObjectNumberer());
					objs.push_back(new RenderedObject(rc, d));
				}
			}
			objs.push_back(new RenderedObject(rc, this));
		}

		public void addEntry(string name, PrimitiveArrayExpandable array)
		{
			if (m_names == null)
			{
				m_names = new SortedExtendedMap<string, PDFDictionary>();
			}

			// The array is wrapped in its own dictionary under D, and the tree refers to that
			// dictionary.
			PDFDictionary dest = new PDFDictionary();

			dest.addEntry(Names.D, array);

			m_names[name] = dest;
		}

		public override void writeAsPDF(RenderingContext rc)
		{
			if (m_names != null)
			{
				if (pairs_ == null)
				{
					pairs_ = new PrimitiveArrayExpandable();
				}

				// The cast to Primitive steers the call to the base addEntry rather than this
				// class's name-and-array overload; the array is attached first and filled with
				// pairs afterwards.
				addEntry(Names.NAMES, (Primitive)pairs_);

				foreach (var en in m_names)
				{
					string name = en.Key;
					PDFDictionary dest = en.Value;
					// Pairs alternate name string and reference, in m_names iteration order.
					pairs_.add(PrimitiveFactory.makeString(name, document_, this));
					pairs_.add(new IndirectReference(dest));
				}
			}

			base.writeAsPDF(rc);
		}
	}
}
