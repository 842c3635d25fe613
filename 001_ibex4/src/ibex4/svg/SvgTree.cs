using System;
using System.Collections.Generic;
using System.Text;

using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.imageloaders;
using ibex4.logging;
using ibex4.renderer;
using ibex4.svg.css;
using ibex4.svg.nodes;

namespace ibex4.svg
{
	/// <summary>
	/// The node tree of one SVG document. LanguageSpecificSvgLoader hands it the elements, text and processing
	/// instructions as it reads them; it makes the node class for each element name, keeps the ids for look-ups
	/// (use, tref, gradients, clip paths, markers), reads the CSS of style elements and xml-stylesheet instructions
	/// and applies the rules and style attributes to the nodes' attributes.
	/// </summary>
	internal class SvgTree
	{
		public const string SVG_NAMESPACE = "http://www.w3.org/2000/svg";

		private SvgNode _root;
		private Stack<Node> _stack = new Stack<Node>();
		private Dictionary<string, Node> _ids = new Dictionary<string, Node>();
		private ExtendedList<object> _styleNodes = new ExtendedList<object>();
		private StringBuilder _externalCss = new StringBuilder();
		private ExtendedList<CssRuleSet> _ruleSets = new ExtendedList<CssRuleSet>();
		private RenderingContext _rc;

		public SvgTree()
		{
		}

		public SvgNode getRoot()
		{
			return _root;
		}

		/// <summary>
		/// The node for an element name of the SVG namespace; elements of other namespaces and names not drawn
		/// here become NullNodes, which keep their children but draw nothing.
		/// </summary>
		private static Node makeNode(string ns, string localName)
		{
			if (ns != null && ns.Length > 0 && !SVG_NAMESPACE.Equals(ns))
			{
				return new NullNode();
			}
			switch (localName)
			{
				case "svg": return new SvgNode();
				case "g": return new GNode();
				case "switch": return new GNode(); // drawn as a group: unsupported alternatives (foreignObject) draw nothing
				case "a": return new ANode();
				case "rect": return new RectNode();
				case "circle": return new CircleNode();
				case "ellipse": return new EllipseNode();
				case "line": return new LineNode();
				case "polyline": return new PolylineNode();
				case "polygon": return new PolygonNode();
				case "path": return new PathNode();
				case "text": return new TextNode();
				case "tspan": return new TSpanNode();
				case "tref": return new TRefNode();
				case "title": return new TitleNode();
				case "desc": return new DescNode();
				case "metadata": return new MetadataNode();
				case "defs": return new DefsNode();
				case "symbol": return new SymbolNode();
				case "use": return new UseNode();
				case "image": return new ImageNode();
				case "marker": return new MarkerNode();
				case "clipPath": return new ClipPathNode();
				case "mask": return new MaskNode();
				case "script": return new ScriptNode();
				case "style": return new StyleNode();
				case "stop": return new StopNode();
				case "linearGradient": return new LinearGradientNode();
				case "radialGradient": return new RadialGradientNode();
				default: return new NullNode();
			}
		}

		private static TextNode enclosingText(Node node)
		{
			for (Node n = node; n != null; n = n.getParentNode())
			{
				if (n is TextNode)
				{
					return (TextNode)n;
				}
			}
			return null;
		}

		public void addElement(RenderingContext rc, SvgInfo info, string ns, string prefix, string localName, ExtendedMap<string, string> attrs, int line, int column)
		{
			_rc = rc;
			Node node = makeNode(ns, localName);
			node.setAttributesAndInfo(info, attrs);

			string id = node.getString("id");
			if (id != null && id.Length > 0 && !_ids.ContainsKey(id))
			{
				_ids[id] = node;
			}
			if (node is StyleNode)
			{
				_styleNodes.Add(node);
			}

			Node parent = _stack.Count > 0 ? _stack.Peek() : null;
			if (parent == null)
			{
				if (_root == null && node is SvgNode)
				{
					_root = (SvgNode)node;
				}
				else if (_root == null)
				{
					Logger.getLogger().warning("SVG document does not start with an svg element but with " + localName);
				}
			}
			else if (node is TSpanNode && parent is TSpanNode && enclosingText(parent) != null && !(node is StyleNode))
			{
				// a tspan inside a tspan: listed in order among the text's spans, inheriting from the outer tspan
				enclosingText(parent).addChild(node);
				node.setParent(parent);
			}
			else
			{
				parent.addChild(node);
			}
			_stack.Push(node);
		}

		public void endElement()
		{
			if (_stack.Count == 0)
			{
				return;
			}
			Node node = _stack.Pop();
			node.finialise();
		}

		public void characters(RenderingContext rc, string text, int line)
		{
			if (text == null || text.Length == 0 || _stack.Count == 0)
			{
				return;
			}
			Node top = _stack.Peek();
			if (top is StyleNode)
			{
				((StyleNode)top).append(text);
			}
			else if (top is TextNode)
			{
				((TextNode)top).append(text);
			}
			else if (top is TSpanNode)
			{
				TSpanNode tspan = (TSpanNode)top;
				TextNode tnode = enclosingText(tspan);
				if (tnode == null || tnode.getChildren().Count == 0 || tnode.getChildren()[tnode.getChildren().Count - 1] == tspan)
				{
					tspan.append(text);
				}
				else
				{
					// text after a nested tspan: a span of its own, inheriting from this tspan
					TSpanNode rest = new TSpanNode();
					rest.append(text);
					tnode.addChild(rest);
					rest.setParent(tspan);
				}
			}
		}

		/// <summary>
		/// xml-stylesheet instructions with a CSS href add that style sheet.
		/// </summary>
		public void handleProcessingInstuction(string name, string value)
		{
			if (!"xml-stylesheet".Equals(name) || value == null)
			{
				return;
			}
			string type = pseudoAttribute(value, "type");
			if (type != null && !"text/css".Equals(type))
			{
				return;
			}
			string href = pseudoAttribute(value, "href");
			if (href == null || href.Length == 0 || _rc == null)
			{
				return;
			}
			try
			{
				byte[] data = new DataLoader().getAnyDataFromURL(_rc, href);
				if (data != null)
				{
					_externalCss.Append(Encoding.UTF8.GetString(data)).Append('\n');
				}
			}
			catch (Exception ex)
			{
				Logger.getLogger().warning("cannot load style sheet " + href + ": " + ex.Message);
			}
		}

		private static string pseudoAttribute(string value, string name)
		{
			int i = value.IndexOf(name + "=");
			if (i < 0 || i + name.Length + 1 >= value.Length)
			{
				return null;
			}
			int start = i + name.Length + 1;
			char quote = value[start];
			if (quote != '"' && quote != '\'')
			{
				return null;
			}
			int end = value.IndexOf(quote, start + 1);
			if (end < 0)
			{
				return null;
			}
			return value.Substring(start + 1, end - start - 1);
		}

		//--------------------------------------------------------------------------------
		// look-ups

		public Node findUsedNode(string id)
		{
			if (id == null)
			{
				return null;
			}
			Node n;
			_ids.TryGetValue(id, out n);
			return n;
		}

		public TextNode findTextNode(string id)
		{
			return findUsedNode(id) as TextNode;
		}

		public Node findGradient(string id)
		{
			Node n = findUsedNode(id);
			if (n is LinearGradientNode || n is RadialGradientNode)
			{
				return n;
			}
			return null;
		}

		//--------------------------------------------------------------------------------
		// CSS

		/// <summary>
		/// Reads the rule sets of the style elements and xml-stylesheet style sheets.
		/// </summary>
		public void setupStyleSheets()
		{
			_ruleSets.Clear();
			StringBuilder css = new StringBuilder();
			css.Append(_externalCss.ToString());
			foreach (StyleNode style in _styleNodes)
			{
				string type = style.getString("type", "text/css");
				if ("text/css".Equals(type))
				{
					css.Append(style.getBuffer()).Append('\n');
				}
			}
			parseCss(css.ToString());
		}

		private void parseCss(string css)
		{
			// drop comments
			StringBuilder sb = new StringBuilder();
			int i = 0;
			while (i < css.Length)
			{
				if (i + 1 < css.Length && css[i] == '/' && css[i + 1] == '*')
				{
					int end = css.IndexOf("*/", i + 2);
					i = end < 0 ? css.Length : end + 2;
					continue;
				}
				sb.Append(css[i]);
				i++;
			}
			css = sb.ToString().Replace("<![CDATA[", "").Replace("]]>", "");

			int pos = 0;
			while (pos < css.Length)
			{
				int open = css.IndexOf('{', pos);
				if (open < 0)
				{
					break;
				}
				int close = css.IndexOf('}', open);
				if (close < 0)
				{
					break;
				}
				string selectors = css.Substring(pos, open - pos).Trim();
				string body = css.Substring(open + 1, close - open - 1);
				pos = close + 1;
				if (selectors.StartsWith("@"))
				{
					continue; // at-rules are not applied
				}
				CssRuleSet set = new CssRuleSet();
				foreach (string sel in selectors.Split(','))
				{
					string s = sel.Trim();
					if (s.Length > 0)
					{
						set.getSelectors().Add(s);
					}
				}
				foreach (string[] decl in parseDeclarations(body))
				{
					set.getDeclarations().Add(decl);
				}
				if (set.getSelectors().Count > 0 && set.getDeclarations().Count > 0)
				{
					_ruleSets.Add(set);
				}
			}
		}

		/// <summary>
		/// "name: value; ..." as {name, value} pairs, !important dropped
		/// </summary>
		private static ExtendedList<string[]> parseDeclarations(string body)
		{
			ExtendedList<string[]> ret = new ExtendedList<string[]>();
			if (body == null)
			{
				return ret;
			}
			foreach (string d in body.Split(';'))
			{
				int colon = d.IndexOf(':');
				if (colon <= 0)
				{
					continue;
				}
				string name = d.Substring(0, colon).Trim();
				string value = d.Substring(colon + 1).Trim();
				if (value.EndsWith("!important"))
				{
					value = value.Substring(0, value.Length - "!important".Length).Trim();
				}
				if (name.Length > 0 && value.Length > 0)
				{
					ret.Add(new string[] { name, value });
				}
			}
			return ret;
		}

		/// <summary>
		/// The compound selectors of a selector, outermost first: "g.a > rect#b" gives (g, class a), (rect, id b).
		/// Several classes of one compound are kept joined by '.'.
		/// </summary>
		public static SelectorPart[] getPartsOfSelector(string selector)
		{
			if (selector == null)
			{
				return new SelectorPart[0];
			}
			string[] compounds = selector.Replace(">", " ").Replace("+", " ").Replace("~", " ").Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			SelectorPart[] parts = new SelectorPart[compounds.Length];
			for (int i = 0; i < compounds.Length; i++)
			{
				string c = compounds[i];
				SelectorPart part = new SelectorPart();
				int k = 0;
				StringBuilder type = new StringBuilder();
				while (k < c.Length && c[k] != '#' && c[k] != '.')
				{
					type.Append(c[k]);
					k++;
				}
				if (type.Length > 0 && !"*".Equals(type.ToString()))
				{
					part.type_name = type.ToString();
				}
				while (k < c.Length)
				{
					char kind = c[k];
					k++;
					StringBuilder name = new StringBuilder();
					while (k < c.Length && c[k] != '#' && c[k] != '.')
					{
						name.Append(c[k]);
						k++;
					}
					if (kind == '#')
					{
						part.id = name.ToString();
					}
					else
					{
						part.class_name = part.class_name == null ? name.ToString() : part.class_name + "." + name.ToString();
					}
				}
				parts[i] = part;
			}
			return parts;
		}

		private static bool matches(SelectorPart part, Node node)
		{
			if (part.type_name != null && !part.type_name.Equals(node.getTypeName()))
			{
				return false;
			}
			if (part.id != null && !part.id.Equals(node.getString("id")))
			{
				return false;
			}
			if (part.class_name != null)
			{
				string cls = node.getString("class");
				if (cls == null)
				{
					return false;
				}
				string[] have = cls.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string want in part.class_name.Split('.'))
				{
					if (Array.IndexOf(have, want) < 0)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// true where the selector matches the node: its last compound the node, the others ancestors in order
		/// </summary>
		private static bool matches(string selector, Node node)
		{
			if (selector.IndexOf(':') >= 0 || selector.IndexOf('[') >= 0)
			{
				return false; // pseudo-classes and attribute selectors are not supported
			}
			SelectorPart[] parts = getPartsOfSelector(selector);
			if (parts.Length == 0 || !matches(parts[parts.Length - 1], node))
			{
				return false;
			}
			Node ancestor = node.getParentNode();
			for (int i = parts.Length - 2; i >= 0; i--)
			{
				while (ancestor != null && !matches(parts[i], ancestor))
				{
					ancestor = ancestor.getParentNode();
				}
				if (ancestor == null)
				{
					return false;
				}
				ancestor = ancestor.getParentNode();
			}
			return true;
		}

		/// <summary>
		/// Merges the matching CSS rules (the more specific last, so they win) and then the style attribute into each node's attributes.
		/// </summary>
		public void applyStyles()
		{
			if (_root != null)
			{
				applyStyles(_root);
			}
		}

		private void applyStyles(Node node)
		{
			if (_ruleSets.Count > 0)
			{
				List<object> found = new List<object>();
				foreach (CssRuleSet set in _ruleSets)
				{
					foreach (string selector in set.getSelectors())
					{
						if (matches(selector, node))
						{
							CssMatch m = new CssMatch();
							m.set = set;
							m.selector = selector;
							found.Add(m);
						}
					}
				}
				if (found.Count > 0)
				{
					// most specific first; stable so later rules of equal specificity come later
					List<object> sorted = new List<object>(found);
					mergeSortBySpecificity(sorted);
					for (int i = sorted.Count - 1; i >= 0; i--)
					{
						CssMatch m = (CssMatch)sorted[i];
						foreach (string[] decl in m.set.getDeclarations())
						{
							node.setAttribute(decl[0], decl[1]);
						}
					}
				}
			}

			string style = node.getString("style");
			if (style != null)
			{
				foreach (string[] decl in parseDeclarations(style))
				{
					node.setAttribute(decl[0], decl[1]);
				}
			}

			foreach (Node child in node.getChildren())
			{
				applyStyles(child);
			}
		}

		/// <summary>
		/// Stable sort, most specific first, equal specificity keeping the later rule nearer the front so it is applied last.
		/// </summary>
		private static void mergeSortBySpecificity(List<object> list)
		{
			List<object> reversed = new List<object>(list);
			reversed.Reverse();
			List<KeyValuePair<int, object>> indexed = new List<KeyValuePair<int, object>>();
			for (int i = 0; i < reversed.Count; i++)
			{
				indexed.Add(new KeyValuePair<int, object>(i, reversed[i]));
			}
			indexed.Sort(new IndexedCssMatchComparer());
			list.Clear();
			foreach (KeyValuePair<int, object> kv in indexed)
			{
				list.Add(kv.Value);
			}
		}
	}
}
