namespace ibex4.utils
{
    /// <summary>
    /// State handed from a parent's getArea to its children: mps, top-of-page and top-of-column
    /// flags, padding, orphans and clipping.
    /// </summary>
    class GetAreaContext
    {
        public ibex4.logical.ObjectWithAttributes parent; // The parent of the object the context was generated for.
        private int _mps;
        private bool _at_top_of_page;
        private bool _at_top_of_column;
        public int padding;
        public int orphans;
        public bool clipping; // did this arise in a splitting solution which clips its child?
        public GetAreaContext()
        {
        }
        public GetAreaContext(int mps, bool at_top_of_page, bool at_top_of_column)
        {
            _mps = mps;
            _at_top_of_page = at_top_of_page;
            _at_top_of_column = at_top_of_column;
        }
        /// <summary>
        /// Copies every field, so a child context starts identical to its parent's.
        /// </summary>
        public GetAreaContext(GetAreaContext other) // copy constructor
        {
            _mps = other._mps;
            _at_top_of_page = other._at_top_of_page;
            _at_top_of_column = other._at_top_of_column;
            padding = other.padding;
            clipping = other.clipping;
            orphans = other.orphans;
            parent = other.parent;
        }
        public bool getAtTopOfPage()
        {
            return _at_top_of_page;
        }
        public bool getAtTopOfColumn()
        {
            return _at_top_of_column;
        }
        /// <summary>
        /// Returns this so calls can be chained.
        /// </summary>
        public GetAreaContext setAtTopOfPage(bool value)
        {
            _at_top_of_page = value;
            return this;
        }
        public GetAreaContext setAtTopOfColumn(bool value)
        {
            _at_top_of_column = value;
            return this;
        }
        public int getMps()
        {
            return _mps;
        }
        public void setMps(int mps)
        {
            _mps = mps;
        }
        /// <summary>
        /// Stays at the top of the page only if the parent was, and the children are horizontal or
        /// the solution has no sub-solutions.
        /// </summary>
        public void setAtTopOfPage(GetAreaContext parent_context, ibex4.layout.Solution solution)
        {
            // Presumably getAtTopOfPage could move into the solution and be stored by the solver for later, but by setting it here
            // we don't need the solution when we call getArea, so the solver could e.g. generate the solutions to iterate over first
            // in a constructor before iterating over them.

            if (parent_context._at_top_of_page == false)
            {
                _at_top_of_page = false; // parent was not at the top of the page
            }
            else
            {
                if (solution.getChildrenAreHorizontal())
                {
                    _at_top_of_page = true; // horizontal flow (applies to RSS only)
                }
                else
                {
                    if (solution.getSubSolutionCount() == 0)
                    {
                        _at_top_of_page = true; // zero sub-solutions
                    }
                    else
                    {
                        _at_top_of_page = false; // at least one sub-solution, and they are vertically arranged
                    }
                }
            }
        }
        public void setChildContextMPSFromParentContext(GetAreaContext parent_context, ibex4.logical.ObjectWithAttributes parent_object)
        {
            // Example: parent mps 1000, space_before 20 and padding 10 give 970.
            _mps = parent_context.getMps() - parent_object.space_before - parent_context.padding;
        }
        public void reduceMpsBy(int delta)
        {
            // There is no lower bound, so mps can go negative.
            _mps -= delta;
        }
    }
}
