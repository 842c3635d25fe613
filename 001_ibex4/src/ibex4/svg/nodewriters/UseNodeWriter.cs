using System.Text;

using System.Drawing.Drawing2D;

using ibex4.collections;
using ibex4.logging;
using ibex4.renderer;
using ibex4.svg.nodes;
using ibex4.svg.properties;
using ibex4.utils.helpers;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// This NodeWriter is responsible for writing the node objects of type
	/// UseNode.
	/// 
	/// According to the spec, all the attributes set on this node are ignored - only width and height are used
	/// along with the xlink:href link. If we element is a symbol or svg element, then width and height are used,
	/// otherwise it is treated as a group.
	/// </summary>
	internal class UseNodeWriter: NodeWriter
	{
		public UseNodeWriter() : base() { }

		/// <summary>
		/// Resolves xlink:href within the same tree and writes the target inside a GNode wrapper
		/// carrying the use element's x and y as a translate. Missing tree info, an empty link or
		/// an unresolved target writes nothing; the last two are logged.
		/// </summary>
		public override void write(SvgRenderer rend, Node node, int z_index, bool first_pass)
		{
			if ( node.getInfo() == null || node.getInfo().tree == null) {return;}

			string link_name = node.getString("xlink:href");

			if ( link_name == null || link_name.Length == 0)
			{
				Logger.getLogger().info("<use> element has missing or null xlink:href");
				return;
			}

			// A leading "#" is removed, so "#icon" is looked up as "icon".
			link_name = StringHelper.removeLeading( link_name, "#");

			Node referenced = node.getInfo().tree.findUsedNode( link_name);

			if ( referenced == null)
			{
				Logger.getLogger().info("cannot find referenced node for <use> element, xlink:href=\"" + link_name + "\"");
				return;
			}

			// svg and symbol targets get their own width and height handling; anything else is
			// wrapped as a plain group.
			if ( referenced is SvgNode)
			{
				writeUsingSvg(rend, (UseNode)node, (SvgNode)referenced, z_index, first_pass);
				return;
			}

			if ( referenced is SymbolNode)
			{
				writeUsingSymbol(rend, (UseNode)node, (SymbolNode)referenced, z_index, first_pass);
				return;
			}

			writeSimple(rend, (UseNode)node, referenced, z_index, first_pass);
		}


		/// <summary>
		/// For example, x 10 and y 20 give "translate(10,20)", each value formatted through
		/// SvgRenderer.round.
		/// </summary>
		private string makeTranslateString( float x, float y)
		{
			System.Text.StringBuilder sb = new StringBuilder();

			sb.Append("translate(").Append( SvgRenderer.round( x)).Append(",").Append(SvgRenderer.round( y)).Append(")");

			return sb.ToString();
		}


		/// <summary>
		/// 
		/// The referenced node is not a symbol or svg element, write a simple node using a GNode as a wrapper
		/// </summary>
		/// <param name="rend"></param>
		/// <param name="use_node"></param>
		/// <param name="referenced"></param>
		/// <param name="z_index"></param>
		/// <param name="first_pass"></param>
		private void writeSimple(SvgRenderer rend, UseNode use_node, Node referenced, int z_index, bool first_pass)
		{
			// x and y become the translate, and width, height and href are handled here, so they
			// are dropped from the attributes given to the wrapper. With no attributes the wrapper
			// gets null.
			ExtendedMap<string,string> attributes = null;

			if ( use_node.getAttributes() != null) {
				attributes = new ExtendedMap<string, string>( use_node.getAttributes());

				// we can't use an svg attribute more than once - it is invalid
				attributes.remove("x");
				attributes.remove("y");
				attributes.remove("width");
				attributes.remove("height");
				attributes.remove("xlink:href");
			}

			GNode g = new GNode();
			g.setAttributesAndInfo( use_node.getInfo(), attributes);

			// The wrapper takes the use node's parent and stands in its place in the tree.
			g.setParent( use_node.getParentNode());


			float x = use_node.getX();
			float y = use_node.getY();
			string translate = makeTranslateString(x,y);
			string trans = "";
			// The translate goes after any existing transform: "rotate(45)" becomes "rotate(45)
			// translate(10,20)", so the offset is applied in the rotated coordinate system.
			if ( g.getHasTransform())
			{
				trans = g.getString("transform", "") + " " + translate;
			}
			else
			{
				trans = translate;
			}

			g.setAttribute("transform", trans);
			g.addChild( referenced);

			// If no writer exists for the wrapper, nothing is drawn.
			NodeWriter writer = NodeWriterFactory.getWriter(g);
			if ( writer != null) {
				writer.write(rend, g, z_index, first_pass);
			}
		}


		/// <summary>
		/// 
		/// The referenced node is a symbol element, write a simple node using a GNode as a wrapper containing an SVG element
		/// </summary>
		/// <param name="rend"></param>
		/// <param name="use_node"></param>
		/// <param name="referenced"></param>
		/// <param name="z_index"></param>
		/// <param name="first_pass"></param>
		private void writeUsingSymbol(SvgRenderer rend, UseNode use_node, SymbolNode referenced, int z_index, bool first_pass)
		{
			ExtendedMap<string,string> attributes = null;

			if ( use_node.getAttributes() != null) {
				attributes = new ExtendedMap<string, string>( use_node.getAttributes());

				// we can't use an svg attribute more than once - it is invalid
				attributes.remove("x");
				attributes.remove("y");
				attributes.remove("width");
				attributes.remove("height");
				attributes.remove("xlink:href");
			}


			GNode g = new GNode();
			g.setAttributesAndInfo( use_node.getInfo(), attributes);


			float x = use_node.getX();
			float y = use_node.getY();
			string translate = makeTranslateString(x,y);
			string trans = "";
			if ( g.getHasTransform())
			{
				trans = g.getString("transform", "") + " " + translate;
			}
			else
			{
				trans = translate;
			}

			g.setAttribute("transform", trans);


			// The symbol's own attributes go on a new svg element, which is sized from the use
			// element; an empty or missing width or height becomes "100%".
			SvgNode svg = new SvgNode();
			svg.setAttributesAndInfo( use_node.getInfo(), referenced.getAttributes());

			string width = use_node.getString("width", "");
			string height = use_node.getString("height", "");

			if ( width == null || width.Length == 0) { width = "100%"; }
			if ( height == null || height.Length == 0) { height = "100%"; }
			svg.setAttribute("width", width);
			svg.setAttribute("height", height);

			// Only the symbol's children are added to the new svg; the symbol element itself is
			// not written.
			foreach ( Node n in referenced.getChildren())
			{
				svg.addChild(n);
			}

			g.addChild( svg);

			NodeWriter writer = NodeWriterFactory.getWriter(g);
			if ( writer != null) {
				writer.write(rend, g, z_index, first_pass);
			}
		}


		/// <summary>
		/// 
		/// The referenced node is a svg element, write a simple node using a GNode as a wrapper containing an SVG element
		/// </summary>
		/// <param name="rend"></param>
		/// <param name="use_node"></param>
		/// <param name="referenced"></param>
		/// <param name="z_index"></param>
		/// <param name="first_pass"></param>
		private void writeUsingSvg(SvgRenderer rend, UseNode use_node, SvgNode referenced_svg, int z_index, bool first_pass)
		{
			ExtendedMap<string,string> attributes = null;

			if ( use_node.getAttributes() != null) {
				attributes = new ExtendedMap<string, string>( use_node.getAttributes());

				// we can't use an svg attribute more than once - it is invalid
				attributes.remove("x");
				attributes.remove("y");
				attributes.remove("width");
				attributes.remove("height");
				attributes.remove("xlink:href");
			}


			GNode g = new GNode();
			g.setAttributesAndInfo( use_node.getInfo(), attributes);


			float x = use_node.getX();
			float y = use_node.getY();
			string translate = makeTranslateString(x,y);
			string trans = "";
			if ( g.getHasTransform())
			{
				trans = g.getString("transform", "") + " " + translate;
			}
			else
			{
				trans = translate;
			}

			g.setAttribute("transform", trans);


			// The referenced svg node itself is placed in the wrapper, so the width and height set
			// below are set on that same node.
			g.addChild(referenced_svg);

			// Unlike the symbol case, a missing width or height leaves the svg's own value, with
			// no "100%" default.
			if(use_node.getHas("width"))
            {
				string width = use_node.getString("width", "");
				referenced_svg.setAttribute("width", width);
			}
			
			if(use_node.getHas("height"))
            { 
				string height = use_node.getString("height", "");
				referenced_svg.setAttribute("height", height);
			}

			NodeWriter writer = NodeWriterFactory.getWriter(g);
			if ( writer != null) {
				writer.write(rend, g, z_index, first_pass);
			}
		}

	}

}
