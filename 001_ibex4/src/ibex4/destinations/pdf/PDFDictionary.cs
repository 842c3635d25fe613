/*
 * Holds a PDF dictionary as a map from Name keys to values and writes it out as a numbered
 * indirect object. Entries are added through the addEntry overloads or copied from another
 * dictionary with addAll; a repeated key replaces the earlier value. writeAsPDF opens the object,
 * writes each key and value separated by a space and ended by a line break, then closes the
 * object. freeSpace empties the map.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
    class PDFDictionary : PDFObject
    {
        protected ExtendedMap<object, object> _map = new ExtendedMap<object, object>();

        public PDFDictionary() : base(0) { }

        public PDFDictionary(int number) : base(number) { }

        public virtual PDFDictionary addEntry(Name key, PDFObject obj)
        {
            // Unlike the Primitive and IndirectReference overloads, this one does not check for
            // null; a null value is stored but skipped when the map is written.
            _map[key] = obj;
            return this;
        }

        public bool contains(Name key) => _map.ContainsKey(key);

        public virtual PDFDictionary addEntry(Name key, Primitive obj)
        {
            if (key == null || obj == null) return this;
            _map[key] = obj;
            return this;
        }

        public virtual void addEntry(Name key, IndirectReference obj)
        {
            // Returns void, so unlike the other overloads it cannot be chained.
            if (key == null || obj == null) return;
            _map[key] = obj;
        }

        protected void writeOutTheEntriesInTheMap(RenderingContext rc)
        {
            foreach (var kvp in _map)
            {
                // Every stored key and value must implement IWriteableAsPDF, or this cast throws
                // InvalidCastException; pairs with a null key or value are skipped.
                var keyObj = (IWriteableAsPDF)kvp.Key;
                var valueObj = (IWriteableAsPDF)kvp.Value;
                if (keyObj != null && valueObj != null)
                {
                    keyObj.writeAsPDF(rc);
                    rc.space();
                    valueObj.writeAsPDF(rc);
                    rc.cr();
                }
            }
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openObject(getNumber());
            rc.startMap();
            writeOutTheEntriesInTheMap(rc);
            rc.endMap();
            rc.closeObject();
        }

        public void addAll(PDFDictionary other)
        {
            ExtendedMap<object, object> src = other._map;
            foreach (var kvp in src)
            {
                // The other dictionary's values overwrite entries that have the same key; keys
                // present only in this dictionary are kept.
                _map[kvp.Key] = kvp.Value;
            }
        }

        public override void freeSpace()
        {
            _map.Clear();
            base.freeSpace();
        }
    }
}
