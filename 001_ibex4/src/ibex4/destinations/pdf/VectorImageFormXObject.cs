/*
 * A form XObject for vector image content. It does not collect fonts itself at write time;
 * instead, getFonts copies the fonts recorded from the image into the caller's map.
 * getRenderedObjects numbers itself and any additional objects that lack numbers. It lists those
 * objects' output before its own.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf {


	class VectorImageFormXObject : FormXObject, IEnumerateUsedFonts, IWriteOnce {

		private UsedFontCollection _usedFonts;
		/// <summary>
		/// Height and width start at 1.
		/// </summary>
		private int _heightMps = 1;
		private int _widthMps = 1;

		public VectorImageFormXObject(): base(0) { }

		protected override bool getUsesFonts() {
			return false;
		}

		public int getHeightMps() {
			return _heightMps;
		}

		public int getWidthMps() {
			return _widthMps;
		}

		public override ExtendedList<object> getRenderedObjects(RenderingContext rc) {
			ExtendedList<object> rendered_objects = new ExtendedList<object>();

			// Numbers are assigned only when missing, so an object that already has a number keeps
			// it.
			if (getNumber() == 0) {
				setNumber(rc.getObjectNumberer().getNext());
			}


			if (_additionalObjects != null) {
				foreach (object o in _additionalObjects) {
					if (o is PDFObject) {
						PDFObject pdfo = (PDFObject)o;
						if (pdfo.getNumber() == 0) {
							pdfo.setNumber(rc.getObjectNumberer().getNext());
						}
						// Each additional object's own rendered list is added ahead of this
						// object's entry.
						rendered_objects.add_range(pdfo.getRenderedObjects(rc));
					}
				}
			}

			rendered_objects.push_back(new RenderedObject(rc, this));
			return rendered_objects;
		}


		public void setUsedFonts(UsedFontCollection used) {
			_usedFonts = used;
		}

		public void getFonts(RenderingContext rc, ibex4.collections.ExtendedMap<object, object> putHere) {

			// Adds nothing when no font collection was set or after freeSpace has cleared it.
			if (_usedFonts == null) {
				return;
			}

			ExtendedMap<object, object> m = _usedFonts.getMap();

			foreach (System.Collections.Generic.KeyValuePair<object, object> kvp in m) {

				object key = kvp.Key;
				object value = kvp.Value;

				// Each font entry from the recorded collection is copied key by key into the
				// caller's map.
				putHere.Add(key, value);

			}

		}

		/// <summary>
		/// Clears the font collection and the resource usage before the base class frees the rest.
		/// </summary>
		public override void freeSpace() {
			_usedFonts = null;
			_resources = null;
			base.freeSpace();
		}



	}

}
