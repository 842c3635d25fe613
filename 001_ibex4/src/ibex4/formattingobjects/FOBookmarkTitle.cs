using System.Text;
using ibex4.constants;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// fo:bookmark-title: the text of a bookmark. The characters of the element are pushed into it
	/// as inline nodes, and the outline entry takes its title from their text.
	/// </summary>
	internal class FOBookmarkTitle : FormattingObject, ITextDestination, IExtractable
	{
		private ExtendedList<InlineLevelNode> _children = new ExtendedList<InlineLevelNode>();

		public FOBookmarkTitle(RenderingContext rc) : base(rc)
		{
		}

		public void push_back(InlineLevelNode node)
		{
			_children.push_back(node);
		}

		public ObjectWithAttributes getLastChild()
		{
			if (_children.empty())
			{
				return null;
			}
			return _children.last();
		}

		// a title is plain text: white space collapses and line feeds read as spaces (XSL-FO 1.1, 7.16)
		public eWhitespaceTreatment getWhitespaceTreatment()
		{
			return eWhitespaceTreatment.ignore_if_surrounding_linefeed;
		}

		public eLinefeedTreatment getLinefeedTreatment()
		{
			return eLinefeedTreatment.treat_as_space;
		}

		public eWhitespaceCollapse getWhitespaceCollapse()
		{
			return eWhitespaceCollapse.collapse;
		}

		public bool getEndsWithInlineElementsWhichWillMakeAnInline()
		{
			for (int i = _children.size() - 1; i >= 0; i--)
			{
				if (!_children.getAt(i).getIsWhitespace())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// the text of the title, as the outline shows it
		/// </summary>
		public string extractTextFromChildElements()
		{
			StringBuilder sb = new StringBuilder();
			foreach (InlineLevelNode child in _children)
			{
				if (child is PCDATA_WordBreakBase)
				{
					// spaces give their text; zero-width breaks and joiners give none
					sb.Append(((PCDATA_WordBreakBase)child).extractTextFromChildElements());
				}
				else if (child is PCDATA)
				{
					sb.Append(((PCDATA)child).getText());
				}
			}
			return sb.ToString().Trim();
		}
	}
}
