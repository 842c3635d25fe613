using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.regions;

namespace ibex4.collections
{
	/// <summary>
	/// The stack of areas and formatting objects which encloses the object being laid out, read or written:
	/// the page viewport and page reference areas at the bottom, then the region, its sub-region (main or
	/// footnote reference area), span and normal-flow reference areas, then blocks, lines and inlines.
	/// Layout, the FO readers and the writers push and pop on it, and ask it for the nearest enclosing
	/// area of a given kind (searched from the top down).
	/// </summary>
	internal class AreaStack
	{
		/// <summary>bottom of the stack first, top last</summary>
		private ExtendedList<ObjectWithAttributes> _impl = new ExtendedList<ObjectWithAttributes>();

		public AreaStack()
		{
		}

		/// <summary>
		/// A stack for a page: the page viewport area with the page reference area above it.
		/// </summary>
		public AreaStack(PageViewportArea viewport, PageReferenceArea reference)
		{
			push(viewport);
			push(reference);
		}

		/// <summary>
		/// A stack for one region of a page.
		/// </summary>
		public AreaStack(PageViewportArea viewport, PageReferenceArea reference, FORegion region)
		{
			push(viewport);
			push(reference);
			push(region);
		}

		/// <summary>
		/// A stack holding only a region, for working regions which are not on a page.
		/// </summary>
		public AreaStack(FORegion region)
		{
			push(region);
		}

		/// <summary>
		/// A copy of the lowest <paramref name="depth"/> entries of another stack (all of it if it is shallower),
		/// e.g. depth 2 keeps the page viewport and page reference areas, depth 3 also keeps the region.
		/// </summary>
		public AreaStack(AreaStack other, int depth)
		{
			copyBottomOf(other, depth);
		}

		/// <summary>
		/// A copy of the lowest <paramref name="depth"/> entries of another stack with a region pushed on top.
		/// </summary>
		public AreaStack(AreaStack other, int depth, FORegion region)
		{
			copyBottomOf(other, depth);
			push(region);
		}

		private void copyBottomOf(AreaStack other, int depth)
		{
			if (other == null)
			{
				return;
			}
			int n = depth < other._impl.Count ? depth : other._impl.Count;
			for (int i = 0; i < n; i++)
			{
				_impl.push_back(other._impl.getAt(i));
			}
		}

		/// <summary>
		/// Push an area or formatting object; returns this stack so pushes can be chained.
		/// </summary>
		public AreaStack push(ObjectWithAttributes area)
		{
			_impl.push_back(area);
			return this;
		}

		/// <summary>
		/// Remove and return the top of the stack, null if the stack is empty.
		/// </summary>
		public ObjectWithAttributes pop()
		{
			if (_impl.Count == 0)
			{
				return null;
			}
			ObjectWithAttributes top = _impl.last();
			_impl.remove_last();
			return top;
		}

		/// <summary>
		/// The top of the stack, null if the stack is empty.
		/// </summary>
		public ObjectWithAttributes peek()
		{
			if (_impl.Count == 0)
			{
				return null;
			}
			return _impl.last();
		}

		public int size()
		{
			return _impl.Count;
		}

		/// <summary>
		/// A shallow copy: a new stack holding the same areas in the same order.
		/// </summary>
		public AreaStack Clone()
		{
			AreaStack copy = new AreaStack();
			copy._impl.AddRange(_impl);
			return copy;
		}

		/// <summary>
		/// A copy of the entries, bottom of the stack first.
		/// </summary>
		public ExtendedList<ObjectWithAttributes> getImplStackCopy()
		{
			return new ExtendedList<ObjectWithAttributes>(_impl);
		}

		/// <summary>
		/// The entries as a list, bottom of the stack first.
		/// </summary>
		public ExtendedList<ObjectWithAttributes> getAsList()
		{
			return new ExtendedList<ObjectWithAttributes>(_impl);
		}

		/// <summary>
		/// The nearest (topmost) entry which is an instance of T, or null.
		/// </summary>
		private T findFromTop<T>() where T : class
		{
			for (int i = _impl.Count - 1; i >= 0; i--)
			{
				T found = _impl.getAt(i) as T;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>The nearest region.</summary>
		public FORegion getRegion()
		{
			return findFromTop<FORegion>();
		}

		/// <summary>The nearest sub-region (main, footnote or before-float reference area).</summary>
		public SubRegion getSubRegion()
		{
			return findFromTop<SubRegion>();
		}

		/// <summary>The nearest span reference area.</summary>
		public SpanReferenceArea getSpanReferenceArea()
		{
			return findFromTop<SpanReferenceArea>();
		}

		/// <summary>The nearest normal-flow reference area.</summary>
		public NormalFlowReferenceArea getNormalFlowReferenceArea()
		{
			return findFromTop<NormalFlowReferenceArea>();
		}

		/// <summary>The nearest reference area (block-container, table cell, normal-flow reference area ...).</summary>
		public ObjectWithAttributes getReferenceArea()
		{
			for (int i = _impl.Count - 1; i >= 0; i--)
			{
				ObjectWithAttributes o = _impl.getAt(i);
				if (o is AReferenceArea)
				{
					return o;
				}
			}
			return null;
		}

		/// <summary>The nearest line area.</summary>
		public FOLine getLine()
		{
			return findFromTop<FOLine>();
		}

		/// <summary>The nearest block-level node.</summary>
		public BlockLevelNode getBlockLevelNode()
		{
			return findFromTop<BlockLevelNode>();
		}

		/// <summary>The nearest block which is a real block, not a wrapper treated as one.</summary>
		public FOBlock getBlockNotWrapper()
		{
			for (int i = _impl.Count - 1; i >= 0; i--)
			{
				ObjectWithAttributes o = _impl.getAt(i);
				if (o is FOBlock && !(o is ITreatAsWrapper))
				{
					return (FOBlock)o;
				}
			}
			return null;
		}

		/// <summary>True if a table footer encloses the top of the stack.</summary>
		public bool getInsideTableFooter()
		{
			return findFromTop<FOTableFooter>() != null;
		}

		/// <summary>The nearest object which accepts text.</summary>
		public ITextDestination getTextDestination()
		{
			return findFromTop<ITextDestination>();
		}

		/// <summary>
		/// The nearest object which accepts text and encloses <paramref name="target"/> (lies below it on the
		/// stack); null if target is not on the stack or nothing below it accepts text.
		/// </summary>
		public ITextDestination getTextDestinationAbove(ObjectWithAttributes target)
		{
			int i = _impl.Count - 1;
			while (i >= 0 && _impl.getAt(i) != target)
			{
				i--;
			}
			for (i--; i >= 0; i--)
			{
				ITextDestination destination = _impl.getAt(i) as ITextDestination;
				if (destination != null)
				{
					return destination;
				}
			}
			return null;
		}
	}
}
