using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.destinations.pdf {

	/// <summary>
	/// Base class for one node of the PDF document outline, a dictionary linked to its parent, its
	/// siblings and its children. Children are attached with addChild before makePDFObjects runs.
	/// makePDFObjects walks the tree depth first. For each entry it writes the title and links,
	/// lets the subclass add destination and style fields, and recurses into each child with that
	/// child's neighbours. It appends the entry to the output list only after all of its
	/// descendants.
	/// </summary>
	abstract class OutlineEntry : PDFDictionary {

		protected abstract void appendDetailsOfDestination();
		protected abstract void appendOtherFields();

		public OutlineEntry(int number, string title, PDFObject target, float ax, float ay, bool open) : base(number) {
			_title = title;
			_target = target;
			_targetX = ax;
			_targetY = ay;
			_opened = open;
		}


		public void setOpen(bool b) {
			_opened = b;
		}

		public string getTitle() {
			return _title;
		}

		public PDFObject getTarget() {
			return _target;
		}

        /// <summary>
        /// Parent is always linked. Prev and Next are linked only when present, so the first
        /// sibling has no Prev and the last has no Next.
        /// </summary>
        public virtual void makePDFObjects(RenderingContext rc, ExtendedList<object> objs, PDFObject parent, PDFObject next, PDFObject prev)
        {
            // A null title is stored and written as an empty string.
            if (_title == null)
            {
                _title = "";
            }

            PrimitiveString title_as_primitive = PrimitiveFactory.makeStringUnicode(_title, rc.getDocument(), this);
            addEntry(Names.TITLE, title_as_primitive);


            if (prev != null)
            {
                addEntry(Names.PREV, new IndirectReference(prev));
            }
            if (next != null)
            {
                addEntry(Names.NEXT, new IndirectReference(next));
            }

            addEntry(Names.PARENT, new IndirectReference(parent));

            appendDetailsOfDestination();

            appendOtherFields();


            // Count is the number of direct children, positive when open and negative when closed.
            // For example, three children under a closed entry give -3.
            if (_children.Count > 0)
            {

                int open_or_close = 1;   // positive to open
                if (!_opened)
                {
                    open_or_close = -1;   // negative to close
                }


                addEntry(Names.NAME_COUNT, new PrimitiveInteger(open_or_close * _children.Count));
                addEntry(Names.FIRST, new IndirectReference(_children[0]));
                addEntry(Names.LAST, new IndirectReference(_children[_children.Count - 1]));


                PDFObject cprev = null;
                PDFObject cnext = null;

                // Each child gets the array neighbours on either side as its prev and next, or
                // null at either end.
                OutlineEntry[] childarray = _children.ToArray();

                for (int i = 0; i < childarray.Length; i++)
                {

                    if (i == 0)
                    {
                        cprev = null;
                    }
                    else
                    {
                        cprev = childarray[i - 1];
                    }

                    if (i + 1 == childarray.Length)
                    {
                        cnext = null;
                    }
                    else
                    {
                        cnext = childarray[i + 1];
                    }

                    childarray[i].makePDFObjects(rc, objs, this, cnext, cprev);

                }

            }

            // Added after the recursive calls, so all descendants appear in objs before this
            // entry.
            objs.push_back(new RenderedObject(rc, this));

        }

        /// <summary>
        /// Null children are ignored.
        /// </summary>
        public void addChild(OutlineEntry e)
        {
            if (e == null)
            {
                return;
            }

            _children.push_back(e);
        }

        ExtendedList<OutlineEntry> _children = new ExtendedList<OutlineEntry>();
		string _title;

		// target is the object.   
		PDFObject _target;

		float _targetX;
		float _targetY;


		/// <summary>
		/// Entries start closed unless the constructor or setOpen says otherwise.
		/// </summary>
		bool _opened = false;

		public float getX() {
			return _targetX;
		}

		public float getY() {
			return _targetY;
		}

	}

}
