using System;

using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.utils
{
	/// <summary>
	/// The named PDF resources (graphics states, patterns, shadings, fonts, XObjects) that a
	/// piece of content, such as a rendered SVG image, refers to by name, grouped by the
	/// category of the resources dictionary they belong in ("ExtGState", "Pattern", ...).
	/// </summary>
	internal class ResourceUsage
	{
		private readonly ExtendedMap<string, ExtendedList<ANamedPDFObject>> _byCategory = new ExtendedMap<string, ExtendedList<ANamedPDFObject>>();
		private readonly ExtendedList<string> _categories = new ExtendedList<string>();

		public ResourceUsage()
		{
		}

		/// <summary>
		/// Records that the content uses the object under its name, in the given category;
		/// an object already recorded under that name is not added twice.
		/// </summary>
		public void add(string category, ANamedPDFObject resource)
		{
			if (category == null || resource == null)
				return;

			ExtendedList<ANamedPDFObject> list = _byCategory[category];
			if (list == null)
			{
				list = new ExtendedList<ANamedPDFObject>();
				_byCategory[category] = list;
				_categories.push_back(category);
			}

			string name = resource.getNamedPDFObjectName();
			foreach (ANamedPDFObject existing in list)
			{
				if ((object)existing == (object)resource || string.Equals(existing.getNamedPDFObjectName(), name))
					return;
			}
			list.push_back(resource);
		}

		/// <summary>
		/// Adds to the resources dictionary, for each category used, a dictionary mapping each
		/// object's name to an indirect reference to the object.
		/// </summary>
		public void updateDictionary(RenderingContext rc, ResourcesDictionary rd)
		{
			if (rd == null)
				return;

			foreach (string category in _categories)
			{
				ExtendedList<ANamedPDFObject> list = _byCategory[category];
				if (ExtendedList<ANamedPDFObject>.empty(list))
					continue;

				PrimitiveDictionary entries = new PrimitiveDictionary();
				foreach (ANamedPDFObject resource in list)
				{
					IHasReference referenced = resource as IHasReference;
					if (referenced is ibex4.destinations.pdf.PDFObject)
						((ibex4.destinations.pdf.PDFObject)referenced).setNumberIfZero(rc);
					if (referenced != null)
						entries.addEntry(new Name(resource.getNamedPDFObjectName()), new IndirectReference(referenced));
				}
				rd.addEntry(new Name(category), entries);
			}
		}
	}
}
