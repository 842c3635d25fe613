using ibex4.renderer;
using ibex4.svg.brushes;
using ibex4.svg.nodes;
using ibex4.svg.paths;
using ibex4.svg.pens;
using ibex4.svg.properties;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Writes one kind of SVG node as PDF content through the SvgRenderer. The base writes a shape: the node's
	/// transform and clip path, the outline getGraphicsPath gives filled with the fill brush and stroked with the
	/// stroke pen, and the markers of paths. Writers of containers write their children instead.
	/// </summary>
	internal abstract class NodeWriter
	{
		/// <summary>
		/// graphics states pushed by the writer, popped when it has written the node
		/// </summary>
		protected int m_pop_count;

		/// <summary>
		/// The outline of the shape in user units; null for nodes that are no shape.
		/// </summary>
		public virtual IbexGraphicsPath getGraphicsPath(RenderingContext rc, Node node)
		{
			return null;
		}

		/// <summary>
		/// false where the node or an ancestor has display none, or the node is hidden
		/// </summary>
		protected static bool isDisplayed(Node node)
		{
			for (Node n = node; n != null; n = n.getParentNode())
			{
				if ("none".Equals(n.getString("display", "inline")))
				{
					return false;
				}
			}
			string visibility = node.getStringInherited("visibility", "visible");
			return !"hidden".Equals(visibility) && !"collapse".Equals(visibility);
		}

		public virtual void write(SvgRenderer r, Node node, int z_index, bool first_pass)
		{
			if (node.getZIndex() != z_index || !isDisplayed(node))
			{
				return;
			}
			IbexGraphicsPath path = getGraphicsPath(r.getRC(), node);
			if (path == null || path.empty())
			{
				return;
			}

			int pushed = 0;
			if (node.getSupportsTransform())
			{
				pushed += r.pushTransform(node);
			}
			pushed += clip(r, node);

			IIbexBrush brush = BrushFactory.make(node, "fill", Svg.FillOpacity);
			if (brush != null)
			{
				r.fillPath(node, brush, path, false);
			}
			IbexPen pen = PenFactory.make(node, "stroke", Svg.StrokeOpacity);
			if (pen != null)
			{
				r.strokePath(node, pen, path, false);
			}

			if (node is IMarkerHost)
			{
				MarkerNodeWriter.writeMarkers(r, node, (IMarkerHost)node, z_index, first_pass);
			}

			while (pushed > 0)
			{
				r.popTransform(node);
				pushed--;
			}
		}

		/// <summary>
		/// Pushes the clip path the node's clip-path property names (the outlines of the clipPath's shapes); returns the states pushed.
		/// </summary>
		public int clip(SvgRenderer r, Node node)
		{
			ClipPathProperty cp = new ClipPathProperty(node);
			if (!cp.getIsUri())
			{
				return 0;
			}
			SvgInfo info = node.getInfo();
			if (info == null || info.tree == null)
			{
				return 0;
			}
			Node clip_node = info.tree.findUsedNode(cp.getUri());
			if (!(clip_node is ClipPathNode))
			{
				ibex4.logging.Logger.getLogger().info("cannot find clipPath \"" + cp.getUri() + "\"");
				return 0;
			}
			IbexGraphicsPath path = new IbexGraphicsPath();
			foreach (Node child in clip_node.getChildren())
			{
				r.appendPoints(path, child);
			}
			if (path.empty())
			{
				return 0;
			}
			return r.pushClip(path);
		}

		/// <summary>
		/// Writes the children of the node with their own writers.
		/// </summary>
		public void write_children(SvgRenderer r, Node node, int z_index, bool first_pass)
		{
			NodeWriterFactory.write(r, node.getChildren(), z_index, first_pass);
		}

		/// <summary>
		/// A length attribute of the node in user units, not inherited.
		/// </summary>
		protected static float length(Node node, string name, float default_value)
		{
			if (!node.getHas(name))
			{
				return default_value;
			}
			return new NumericProperty(name, node, default_value).getFloat();
		}
	}
}
