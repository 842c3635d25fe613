/*
 * SVG text node that wraps appended text in TSpanNode children and normalises their whitespace in
 * two passes. The first pass strips leading whitespace from the spans until one keeps some text.
 * The second collapses whitespace runs across span boundaries, and any span left empty is dropped.
 */
using ibex4.bidi;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.svg.nodes
{
	class TextNode : Node
	{
		public override bool getSupportsTransform()
		{
			return true;
		}

		public override bool getSupportsChildren()
		{
			return true;
		}

		public void append(string str)
		{
			TSpanNode ns = new TSpanNode();
			ns.append(str);
			addChild(ns);
		}

		public override void finialise()
		{
		}

		public void normalise()
		{
			ExtendedList<object> kids = getChildren();

			if (ExtendedList<object>.empty(kids))
			{
				return;
			}

			bool remove_leading_spaces = true;

			bool previous_was_space = true;

			// Only tspan children survive, because the child list is rebuilt from these spans and
			// other kinds of child are removed.
			ExtendedList<object> inline_spans = kids.subset(new ibex4.collections.ListSelectorIsTspan());

			if (ExtendedList<object>.empty(inline_spans))
			{
				return;
			}

			var kidsb = new ExtendedList<object>();

			foreach (TSpanNode kid in inline_spans)
			{
				if (remove_leading_spaces)
				{
					remove_leading_spaces = kid.removeLeadingSpaces();

					if (!kid.empty())
					{
						kidsb.push_back(kid);
					}

					continue;
				}
				kidsb.push_back(kid);
			}

			kids.clear();

			kids.add_range(kidsb);

			kidsb.clear();

			foreach (TSpanNode kid in kids)
			{
				// Example: spans "a " and "  b" become "a " and "b", because the space state
				// carries over from one span to the next.
				previous_was_space = kid.removeConsecutiveSpaces(previous_was_space);

				if (!kid.empty())
				{
					kidsb.push_back(kid);
				}
			}

			kids.clear();

			kids.add_range(kidsb);
		}


	    public override string getTypeName()
        {
            return "text";
        }

		public void setChildren(ExtendedList<TSpanNode> list)
		{
			_children.clear();

			foreach (TSpanNode tsn in list)
			{
				_children.Add(tsn);
			}
		}

	}
}
