/*
 * Abstract base for block-level and inline-level formatting objects. It holds first-child and
 * last-child flags set by callers and a lazily cached block-progression-dimension limit. It also
 * decides whether overflow is discarded, and provides width and auto-layout hooks that subclasses
 * override. getCalculateAutoData computes traits before delegating to the overridable
 * getCalculateAutoDataImpl.
 */
using System;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils;
using ibex4.collections;
using ibex4.properties.generated;
using ibex4.constants;
using ibex4.utils.columnwidthcalcs;
using ibex4.formattingobjects.tables;

namespace ibex4.formattingobjects
{
    internal abstract class BlockOrInlineLevelNode : FormattingObject
    {
        public BlockOrInlineLevelNode(RenderingContext rc) : base(rc) { }

        public override Object Clone() { BlockOrInlineLevelNode result = (BlockOrInlineLevelNode)base.Clone();  return result; }
        
        private bool _is_last_child;
        private bool _is_first_child;
        /// <summary>
        /// Cached on the first call to getBlockProgressionDimensionLimit; _block_p_d_limit_set
        /// records that it has been computed.
        /// </summary>
        private int _block_p_d_limit;
        private bool _block_p_d_limit_set;

        /// <summary>
        /// Apply functions that must be applied to this formatting
        /// object before areas are calculated.
        /// </summary>
        public virtual void PreProcessBeforeCalculatingIndents(RenderingContext rc)
        {

        }

        public void setIsLastChild(bool last) { _is_last_child = last; }
        public void setIsFirstChild(bool first) { _is_first_child = first; }
        public bool getIsLastChild() { return _is_last_child; }
        public bool getIsFirstChild() { return _is_first_child; }

        /// <summary>
        /// block-progression-dimension.length
        /// Used where the height is determined independently of content.
        /// </summary>
        public int getBlockProgressionDimensionLimit()
        {
            if (_block_p_d_limit_set) return _block_p_d_limit;
            _block_p_d_limit = int.MaxValue;
            if (!getHeightPropertyAppliesToThisElement()) return _block_p_d_limit;
            if (GetHasProperty(Ids.BLOCK_PROGRESSION_DIMENSION))
            {
                Property height = get(Ids.BLOCK_PROGRESSION_DIMENSION).get(Ids.MAXIMUM);

                if (!height.getIsAuto(this))
                {
                    if (!getApplyTableHeightAlgorithms())
                    {
                        _block_p_d_limit = height.getMps(this, 0);
                    }
                }
            }
            _block_p_d_limit_set = true;
            return _block_p_d_limit;
        }

        public bool getDiscardOverflow(RenderingContext rc)
        {
            // The default comes from the rendering settings; only "hidden" changes it, forcing
            // discard, so "visible" does not override settings that make overflow invisible.
            bool discard = !rc.Settings.OverflowIsVisible;
            if (GetHasProperty(Ids.OVERFLOW))
            {
                string overflow = get(Ids.OVERFLOW).getString(this);
                if ("hidden".Equals(overflow))
                {
                    discard = true;
                }
            }
            return discard;
        }

        public virtual bool getMakesMarks() { return true; }

        /// <summary>
        /// Only a fixed (non-auto) optimum inline-progression-dimension counts, and a table cell
        /// that spans more than one column returns false; on success the width is recorded as the
        /// minimum in data.
        /// </summary>
        protected bool checkForSpecifiedWidths(AutoData data)
        {
            Property width = null;
            if (GetHasProperty(Ids.INLINE_PROGRESSION_DIMENSION)) width = get(Ids.INLINE_PROGRESSION_DIMENSION).get(Ids.OPTIMUM);

            if (width != null && !(width.getIsAuto(this)))
            {
                if (this is FOTableCell)
                {
                    FOTableCell cell = (FOTableCell)this;
                    if (!(cell.getColspan() == 1))
                        return false;
                }
                data.minimum_width_specified = width.getMps(this);
                return true;
            }
            else
                return false;
        }

        public AutoData getCalculateAutoData(RenderingContext rc, int depth)
        {
            // Traits are calculated first so that the overridable implementation reads computed
            // values.
            calcTraits();
            return getCalculateAutoDataImpl(rc, depth);
        }

        /// <summary>
        /// The base implementation returns null, meaning no auto-width data.
        /// </summary>
        public virtual AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth) { return null; }

        public virtual bool getCanCalculateOwnWidthFromColumns()
        {
            return false;
        }

        public virtual int getOwnWidthFromColumns()
        {
            return 0;
        }

        public virtual bool getCanCalculateOwnWidthFromSpan()
        {
            return false;
        }

        public virtual int getOwnWidthFromSpan(int current_column_number_zerobased, AreaStack stack)
        {
            return 0;
        }

        protected virtual bool getIsAValidChild(Object possible) { return true; }

        /// <summary>
        /// Returns true as soon as any of the three listed property ids is set on this node.
        /// </summary>
        public bool getHasAnyKeepAttributes()
        {
            short[] ids = { 134, 135, 136 };
            for (int i = 0; i < ids.Length; i++)
            {
                if (GetHasProperty(ids[i]))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
