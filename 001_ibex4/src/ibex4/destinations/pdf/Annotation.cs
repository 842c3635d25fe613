/*
 * Base for PDF annotation dictionaries whose page rectangle is built from placement records.
 * Callers add PlacementRecord entries, then call updatePlacementRecordsFromTransforms to turn each
 * into a TransformedPlacementRecord, then updateCornersFromPlacementRecords to fold them into one
 * bounding box in _corners. Both return this, so they can be chained in that order. Subclasses
 * fill their own entries through cachePropertiesOfSourceObject and makePDFObjects, and call
 * setFieldsInBaseClass for the entries all annotations share.
 */
using System;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.destinations.pdf {
    internal abstract class Annotation : PDFDictionary {
        /// <summary>
        /// Created lazily by addPlacementRecord, so it is null until the first record arrives; the
        /// static empty checks below are applied to it in that state.
        /// </summary>
        private ExtendedList<object> _placement_records = null;
        /// <summary>
        /// Bounding box as min x, min y, max x, max y, filled by updateCornersFromPlacementRecords.
        /// </summary>
        protected float[] _corners = new float[4];
        public Annotation(int _number) : base(_number){ }
        public void clearPlacementRecords() {
            if (!ExtendedList<object>.empty(_placement_records)) _placement_records.clear();
        }

        public void addPlacementRecord(PlacementRecord topr) {
            if (_placement_records == null) _placement_records = new ExtendedList<object>();
            _placement_records.push_back(topr);
        }

        protected ExtendedList<object> getPlacementRecords() => _placement_records;

        public abstract void cachePropertiesOfSourceObject(RenderingContext rc, ObjectWithAttributes other);

        protected void setFieldsInBaseClass(RenderingContext rc) {
            addEntry(Names.TYPE,Names.ANNOT);
            // The /F flags entry is written only for PDF/A or PDF/X output, and is skipped when rc
            // is null.
            if (rc!=null && (rc.getCreatingPDFAFile() || rc.getCreatingPDFXFile())) {
                addEntry(Names.F,new PrimitiveInteger(4)); // print
            }
        }

        public Annotation updatePlacementRecordsFromTransforms() {
            if (ExtendedList<object>.empty(_placement_records)) return this;
            // Builds a fresh list; the int casts on width and height are exact because
            // PlacementRecord stores both as ints.
            ExtendedList<object> new_record_list = new ExtendedList<object>();
            foreach (PlacementRecord pr in _placement_records) {
                int height = (int)pr.getSourceAreaHeightMps();
                var trpr = new TransformedPlacementRecord(pr.getLocalSpaceStartOffset(), pr.localSpaceBeforeOffset,pr.getCachedFontSize(),(int)pr.getSourceAreaWidthMps(),height,pr.getTransform());
                new_record_list.push_back(trpr);
            }
            _placement_records = new_record_list;
            return this;
        }

        public Annotation updateCornersFromPlacementRecords() {
            _corners[0]=_corners[1]=_corners[2]=_corners[3]=0;
            bool first = true;
            if (!ExtendedList<object>.empty(_placement_records)) {
                // The typed foreach casts each entry, so the list must already hold
                // TransformedPlacementRecord objects from updatePlacementRecordsFromTransforms.
                foreach (TransformedPlacementRecord pr in _placement_records) {
                    XY tl = pr.getTopLeft();
                    XY br = pr.getBottomRight();
                    if (first) {
                        first = false;
                        _corners[0] = Math.Min(tl.ax, br.ax);
                        _corners[1] = Math.Min(tl.ay, br.ay);
                        _corners[2] = Math.Max(tl.ax, br.ax);
                        _corners[3] = Math.Max(tl.ay, br.ay);
                    } else {
                        _corners[0] = Math.Min(_corners[0], Math.Min(tl.ax, br.ax));
                        _corners[1] = Math.Min(_corners[1], Math.Min(tl.ay, br.ay));
                        _corners[2] = Math.Max(_corners[2], Math.Max(tl.ax, br.ax));
                        _corners[3] = Math.Max(_corners[3], Math.Max(tl.ay, br.ay));
                    }
                }
                // Scaled by 1/1000 only when records exist, e.g. a max y of 792000 becomes 792;
                // with no records all four corners stay 0.
                for (int i = 0; i < _corners.Length; i++) _corners[i] *= 0.001f;
            }
            return this;
        }

        public abstract void makePDFObjects(RenderingContext rc, ExtendedList<object> objs);

        public int getMaxY() {
            if (_corners!=null && _corners.Length==4) {
                return (int)_corners[3];
            }
            return 0;
        }
    }
}
