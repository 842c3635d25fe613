/*
 * A region type that passes its name, region type and maximum column count to the base region and
 * adds nothing else.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.visitors;

namespace ibex4.regions
{
    class FORegionBody : FORegion
    {
        public FORegionBody(RenderingContext rc, String name, eRegionType type, int col_count)// max column count
            : base(rc, name, type, col_count)
        {
        }

    }
}
