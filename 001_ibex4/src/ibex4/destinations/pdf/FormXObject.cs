/*
 * Writes a form XObject, which is a content stream inside a dictionary that holds its subtype,
 * bounding box, length and resources. Callers set the resource usage and font details first.
 * writeAsPDF then fills the resources dictionary in a fixed order: fonts found on the object, then
 * a fixed procedure set, then the stored ResourceUsage. After that it writes the dictionary and
 * the stream between openObject and closeObject. freeSpace drops the resources dictionary, so it
 * has to come after writing.
 */
using System.IO;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf {

	abstract class FormXObject: XObject {

		public FormXObject(int number) : base(number) { }
		protected ResourceUsage _resources;
		private ResourcesDictionary _resourcesDictionary = new ResourcesDictionary();
		protected string _fontName;
		protected float _fontSize;


		public void setResourceUsage(ResourceUsage usage) {
			_resources = usage;
		}

		
		public ResourcesDictionary getResourcesDictionary() {
			return _resourcesDictionary;
		}

		public void setFontName(string s) {
			_fontName = s;
		}

		public void setFontSize(float s) {
			_fontSize = s;
		}
   
  

		public void addResourcesFromResourceUsage(RenderingContext rc, ResourcesDictionary rd) {
			if (_resources != null) {
				_resources.updateDictionary(rc, rd); 
			}
		}


		public override void writeAsPDF(RenderingContext rc) {

			// A missing or empty content stream is replaced by an empty text block, so the form
			// always has a body.
			if ((_content == null) || (_content.Length == 0)) {
				_content = new MemoryStream();
				ByteHelper.write(_content, "BT () ET");
			}

			rc.openObject(getNumber());
			// Length is read from the uncompressed stream here, before compressIfNeeded runs
			// further down.
			addEntry(Names.LENGTH, new PrimitiveInteger(_content.Length));
			addEntry(Names.SUBTYPE, Names.FORM);

			// The bounding box is fixed at [-20000 -20000 20000 20000] and does not depend on the
			// content.
			PrimitiveArrayExpandable bbox = new PrimitiveArrayExpandable();
			bbox.add(new PrimitiveInteger(-20000));
			bbox.add(new PrimitiveInteger(-20000));
			bbox.add(new PrimitiveInteger(20000));
			bbox.add(new PrimitiveInteger(20000));
			addEntry(Names.BBOX, bbox);

			if (getUsesFonts()) {
				UsedFontCollection used = new UsedFontCollection();
				used.addFontsUsedByObject(rc, this);
				if (!used.isEmpty()) {
					// A Font entry that is already present is kept. Fonts not yet written still
					// get queued for output.
					if (!_resourcesDictionary.contains(Names.FONT)) {
						_resourcesDictionary.addEntry(Names.FONT, used.makeDictionary(rc));
					}
					used.writeUnwrittenFontsToObjectList(rc);
				}
			}

			// The procedure set is added only when no ProcSet entry exists yet.
			if (!_resourcesDictionary.contains(Names.PROCSET)) {
				ProcSet proc_set = _resourcesDictionary.getProcSet();
				proc_set.add(Names.IMAGEB);
				proc_set.add(Names.IMAGEC);
				proc_set.add(Names.IMAGEI);
				if (!proc_set.isEmpty()) {
					_resourcesDictionary.addEntry(Names.PROCSET, proc_set);
				}
			}

			// Runs after the font and ProcSet steps, so the stored ResourceUsage adds to the same
			// dictionary.
			addResourcesFromResourceUsage(rc, _resourcesDictionary);

			// Resources is attached only when the object has no Resources entry yet and the
			// dictionary is not empty.
			if (!contains(Names.RESOURCES)) {
				if (!_resourcesDictionary.getIsEmpty()) {
					addEntry(Names.RESOURCES, _resourcesDictionary);
				}
			}


			byte[] contents = compressIfNeeded(rc, this, _content);

			rc.startMap();
			writeOutTheEntriesInTheMap(rc);
			rc.endMap();
			// _content cannot be null at this point because of the replacement at the top, so the
			// stream is always written.
			if (_content != null) {
				rc.startStream();
				rc.writeStreamPotentiallyEncrypted(this, contents);
				rc.endStream();
			}

		 
			rc.closeObject();
		}

		public override void freeSpace() {
			if (_resourcesDictionary != null) {
				_resourcesDictionary = null;
			}
			base.freeSpace();
		}
	}
}
