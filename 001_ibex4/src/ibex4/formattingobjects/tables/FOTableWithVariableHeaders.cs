/*
 * A table whose header and footer change with its content, rather than being fixed. It fetches
 * them on each request from the last row of its last body, and only when a nonzero byte offset has
 * been recorded for that part. The offsets and attribute maps are set through the setters, or
 * copied from another instance by initialiseHead. positionChildElementsImpl places the bodies one
 * after another, summing their block-progression dimensions, and places the header and footer when
 * this fragment takes them. It then resets row widths and recomputes the table's own extent.
 * Lookups of the header or footer for a given row are answered by the row itself.
 */
using System;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects.tables
{
    
    /// <summary>
    /// <para>
    /// This class:
    /// </para>
    /// <list type="bullet">
    /// <item>
    ///   handles dynamic header contents.
    /// </item>
    /// <item>
    ///   is the common ancestor of a {table with verying headers that is not
    ///   caused by a split in a {table-body}} and a part of a table with a header defined
    ///   which has been split into a page-oriented fragment
    /// </item>
    /// </list>
    /// 
    /// 
    /// </summary>
    internal abstract class FOTableWithVariableHeaders : FOTable
    {
        
        /// <summary>
        /// A value of zero means the table has no header: getHeader returns null whenever this is
        /// 0.
        /// </summary>
        private long _header_byte_offset;
        private ExtendedMap<string, string> _header_attributes;
        
        /// <summary>
        /// A value of zero means the table has no footer: getFooter returns null whenever this is
        /// 0.
        /// </summary>
        private long _footer_byte_offset;
        private ExtendedMap<string, string> _footer_attributes;

        //don't ever destructively alter fo:tables, the expectation is that
        //when delivered, they are immutable and the node is kept to allow
        //a new copy to be created for each holding area and for each page number.
        public FOTableWithVariableHeaders(RenderingContext rc) : base(rc)
        { }

        
        public override Boolean getHeadersAndFootersAreDynamic()
        {
            return true;
        }
        
        public override void initialiseHead(ObjectWithAttributes source)
        {
            // The cast throws InvalidCastException if source is not an FOTableWithVariableHeaders.
            // All four fields are copied before the base class initialises its own state.
            FOTableWithVariableHeaders that = (FOTableWithVariableHeaders)source;
            this._header_attributes = that._header_attributes;
            this._footer_attributes = that._footer_attributes;
            this._header_byte_offset = that._header_byte_offset;
            this._footer_byte_offset = that._footer_byte_offset;
            base.initialiseHead(source);
        }

        public override FOTableHeader getHeader()
        {
            if (empty())
            {
                return null;
            }
            else
            {
                // The offset is checked before any body is looked at. A table whose header offset
                // was never set gets null here, even if its last row carries a header.
                if (_header_byte_offset == 0)
                {
                    return null;
                }
                else
                {
                    FOTableBody b = last();
                    if (b == null)
                    {
                        return null;
                    }
                    else
                    {
                        // The header comes from the last row of the last body, so it matches the
                        // rows placed so far. It is reparented to the body's parent so that it
                        // sits beside the bodies, not inside one.
                        FOTableHeader h = b.getHeaderFromLastRow();
                        if (h != null)
                        {
                            h.setParent(b.getParent());
                        }
                        
                        return h;
                    }
                }
            }
        }

        public override FOTableFooter getFooter()
        {
            if (empty())
            {
                return null;
            }
            else
            {
                if (_footer_byte_offset == 0)
                {
                    return null;
                }
                else
                {
                    FOTableBody b = last();
                    if (b == null)
                    {
                        return null;
                    }
                    else
                    {
                        // Unlike the header, the footer returned here is not reparented.
                        return b.getFooterFromLastRow();
                    }
                }
            }
        }

        /// <summary>
        /// Returns this so calls can be chained, e.g.
        /// setHeaderByteOffset(h).setFooterByteOffset(f).
        /// </summary>
        public FOTableWithVariableHeaders setHeaderByteOffset(Int64 off)
        {
            _header_byte_offset = off;
            return this;
        }

        public Int64 getHeaderByteOffset()
        {
            return _header_byte_offset;
        }

        public FOTableWithVariableHeaders setFooterByteOffset(Int64 off)
        {
            _footer_byte_offset = off;
            return this;
        }

        public void setFooterAttributes(ExtendedMap<String, String> attrs)
        {
            _footer_attributes = attrs;
        }

        public void setHeaderAttributes(ExtendedMap<String, String> attrs)
        {
            _header_attributes = attrs;
        }

        public ExtendedMap<String, String> getFooterAttributes()
        {
            return _footer_attributes;
        }

        public ExtendedMap<String, String> getHeaderAttributes()
        {
            return _header_attributes;
        }

        public Int64 getFooterByteOffset()
        {
            return _footer_byte_offset;
        }

        protected override FOTableHeader getHeaderWhichAppliesToThisRowImpl(FOTableRow row)
        {
            // Each row carries its own applicable header, so rows on different pages can see
            // different headers.
            return row.getApplicableHeader();
        }

        protected override FOTableFooter getFooterWhichAppliesToThisRowImpl(FOTableRow row)
        {
            return row.getApplicableFooter();
        }

        private void format(RenderingContext rc, AreaStack stack, FOTableHeaderOrFooter part, int current_column_number_zerobased)
        {
            if (part != null)
            {
                part.calcTraits();
                LayoutManager.PositionChildBlock(rc, stack, part, cumulative_block_progression_dimension, current_column_number_zerobased);
                part.positionChildBlocks(rc, stack, Int32.MaxValue, false, new Spacing(false), current_column_number_zerobased);
            }
        }

        public override FOTableHeader getHeaderForBorderCollapse()
        {
            // Border collapse uses the same dynamic header, so it is null under the same
            // conditions as getHeader.
            return getHeader();
        }

        /**
        *  Lays out a complete table
        */
        public override Boolean positionChildElementsImpl(RenderingContext rc, AreaStack stack, Int32 bpd_limit, Boolean discardOverflow, Spacing spacing, Int32 current_column_number_zerobased)
        {
            
            // An empty table lays out nothing and reports false.
            if (empty())
            {
                return false;
            }
            
            calculateColumnWidthsIfRequired(rc);
            
            // Reset so that each body is placed at the sum of the earlier bodies' allocations;
            // bodies of 30 and 50 are placed at 0 and 30, for a total of 80.
            cumulative_block_progression_dimension = 0;
            
            if (getDoesHeaderApplyToThisFragment())
            {
                PositionHeader(rc, stack, current_column_number_zerobased);
                WarnOnHeaderTooBig();
            }
            
            Boolean theyAllFit = true; 
            
            foreach (FOTableBody child in m_bodies)
            {
                child.calcTraits();                
                LayoutManager.PositionChildBlock(rc, stack, child, cumulative_block_progression_dimension, current_column_number_zerobased);

                Spacing child_spacing = spacing.spawnChild(child);
                // Each body is laid out with its own limit and discard setting, taken from the
                // body itself.
                Int32 child_bpd_limit = child.getBlockProgressionDimensionLimit();
               
                Boolean discard_in_childs_opinion = child.getDiscardOverflow(rc);
                
                // Because && short-circuits, once any body reports false, positionChildBlocks is
                // skipped for every later body. Those bodies are still positioned and their
                // allocation is still added.
                theyAllFit = theyAllFit && child.positionChildBlocks(rc, stack, child_bpd_limit, discard_in_childs_opinion, child_spacing, current_column_number_zerobased);
                
                // Carries the body's space-after into the table's spacing before the next body is
                // placed.
                spacing.absorbSpaceAfterFromLastChild(rc,child_spacing,child);                
                
                cumulative_block_progression_dimension += child.allocation_block_progression_dimension;
            }
           
            if (getDoesHeaderApplyToThisFragment())
            {
                PositionHeader(rc, stack, current_column_number_zerobased);
                WarnOnHeaderTooBig();
            }
            
            // The footer is positioned only after every body has been placed.
            if (getDoesFooterApplyToThisFragment())
            {
                PositionFooter(rc, stack, current_column_number_zerobased);
                WarnOnFooterTooBig();
            }
            
            // Row widths and the table's own block-progression dimension are settled only after
            // all parts are placed. The result tells whether every body fit.
            resetRowWidths(rc, stack);
            recalculateOwnBlockProgressionDimension(rc);
            return theyAllFit;
        }
        
        
        
    }
    
}
