/*
 * Represents one table column: it holds the zero-based column number assigned by the table, a
 * proportion value, and background painting. When the column's own background colour is
 * transparent, painting falls back to the parent table's colour. The column contributes no
 * block-progression height of its own, because recalcOwnBPDAfterLockCheck does nothing.
 */
using System;
using ibex4.color;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.creators;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.tables
{
    using System;
    using ibex4.collections;
    using ibex4.color;
    using ibex4.constants;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.logical;
    using ibex4.properties;
    using ibex4.utils.creators;

    internal class FOTableColumn : ObjectWithAttributes, ICloneable, AnObjectWithBorders, AReferenceArea
    {
        /// <summary>
        /// Stored and returned as given; nothing in this class derives it.
        /// </summary>
        private float _proportion;

        public FOTableColumn(RenderingContext rc)
            : base(rc)
        {
        }

        public override object Clone()
        {
            return base.Clone();
        }

        /// <summary>
        /// Zero-based position set by the table's numbering pass. It stays 0 until that pass runs.
        /// </summary>
        private int _correctColumnNumber;

        public int getCorrectColumnNumberZeroBased()
        {
            return _correctColumnNumber;
        }

        public void setCorrectColumnNumberZeroBased(int correctColumnNumber)
        {
            _correctColumnNumber = correctColumnNumber;
        }

        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
        }


        /// <summary>
        /// When the column's background is transparent and its parent is a table with an opaque
        /// background, the table's colour is written into the column's own attribute. The fallback
        /// therefore persists for later calls. The background is then built at offset 0, 0.
        /// </summary>
        public override void getBackgroundOnly(RenderingContext rc, TransformationStack tstack,
            SegmentListWrapper segment_list_holder, ExtendedList<Object> background_image_list)
        {
            var ibex40TableBackgroundObjectsHaveTransparentDefaultIroundCOlour = get(Ids.background_color).getColor(this);
            if (ibex40TableBackgroundObjectsHaveTransparentDefaultIroundCOlour.getIsTransparent())
            {
                Object parent = this.getParent();
                if (parent is FOTable)
                {
                    FOTable ta = (FOTable) parent;
                    var borderStyle = ta.get(Ids.background_color).getColor(ta);
                    if (!borderStyle.getIsTransparent())
                    {
                        setAttribute(Ids.background_color, borderStyle);
                    }
                }
            }

            var backgroiuns = new BackgroundCreator(rc, this, segment_list_holder, background_image_list);
            backgroiuns.createBackground(rc, tstack, this, 0, 0);
        }


        public void setProportion(float value)
        {
            _proportion = value;
        }

        public float getProportion()
        {
            return _proportion;
        }

        public override string getDescriptionForErrorMessages()
        {
            return "table-column";
        }

    }
}
