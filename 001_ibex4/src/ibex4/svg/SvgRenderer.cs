/*
 * Translates a tree of SVG nodes into PDF content-stream operators and writes them as text lines
 * into a memory stream. render finds every distinct z-index in the tree and, for each one, opens a
 * q/Q container and hands the root to a node writer, which calls back into the public methods
 * here. Methods that write a "q" push a copy of the current cumulative transform onto _tstack, and
 * "Q" pops it, so the stack follows the PDF graphics state. Gradient patterns read the top of that
 * stack. Paths are broken into subsets and written as m/l/c/h operators, followed by a fill or
 * stroke operator. Graphics states, patterns, fonts and image XObjects used along the way are
 * recorded in _info.resource_usage.
 */
using ibex4.properties;
using ibex4.collections;
using ibex4.color;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.maths.patterns;
using ibex4.destinations.pdf.maths.shading;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.imageloaders;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.svg.brushes;
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.svg.paths;
using ibex4.svg.pens;
using ibex4.svg.properties;
using ibex4.utils.curves;
using ibex4.utils.helpers;
using System;
using System.IO;
using System.Text;

namespace ibex4.svg
{
	/// <summary>
	/// Holds one output writer and one transform stack for its lifetime. initStream, reached
	/// through render, must run before anything writes, since _writer stays null until then.
	/// </summary>
	internal class SvgRenderer
	{
		/// <summary>
		/// Created by initStream over the destination stream. AutoFlush makes each write reach the
		/// memory stream at once, so the rendering context can append to the same base stream
		/// during text output without reordering.
		/// </summary>
		private StreamWriter _writer;
		/// <summary>
		/// Shared per-image state: the rendering context, the resource usage list, outer and inner
		/// sizes, and the transparency-group flag that opacity handling sets.
		/// </summary>
		private SvgInfo _info;
		/// <summary>
		/// Stack of cumulative transforms kept in step with the q/Q operators written, so the top
		/// always reflects the transform in force at the current point of the output.
		/// </summary>
		private TransformationStack _tstack = new TransformationStack();

		public SvgRenderer(SvgInfo info)
		{
			_info = info;
			// Seeds the stack with an identity entry so peek has a value before any push. Matched
			// push/pop pairs never remove it.
			_tstack.pushIdentity(null);
		}

		private void write(StringBuilder buff)
		{
			write(buff.ToString());
		}

		/// <summary>
		/// Null or empty text writes nothing. Otherwise the text is followed by a newline, so each
		/// call produces exactly one output line.
		/// </summary>
		private void write(String text)
		{
			if (text == null || text.Length < 1)
				return;

			_writer.Write(text);
			_writer.Write("\n");
		}

		/// <summary>
		/// Recursively records every z-index found in the subtree, storing each value as both key
		/// and value so that duplicates collapse. For example, a root at z 0 with children at z 2,
		/// 0 and 1 yields the keys 0, 2 and 1.
		/// </summary>
		private void findZIndexes(ExtendedMap<int, int> results, Node node)
		{
			int index = node.getZIndex();

			if (!results.ContainsKey(index))
			{
				results.Add(index, index);
			}

			foreach (Node sub in node.getChildren())
			{
				findZIndexes(results, sub);
			}
		}

		/// <summary>
		/// Builds the set of distinct z-indexes for the whole tree. render then makes one drawing
		/// pass per entry, in the order ExtendedMap enumerates them.
		/// </summary>
		private ExtendedMap<int, int> findZIndexes(SvgTree tree)
		{
			ExtendedMap<int, int> results = new ExtendedMap<int, int>();
			findZIndexes(results, tree.getRoot());

			return results;
		}

		/// <summary>
		/// Wraps the caller's memory stream. Because write appends "\n" itself, the NewLine setting
		/// only affects WriteLine calls.
		/// </summary>
		private void initStream(MemoryStream destination_stream)
		{
			_writer = new StreamWriter(destination_stream);
			_writer.AutoFlush = true;
			_writer.NewLine = "\n";
		}

		/// <summary>
		/// An empty tree writes nothing and leaves _writer uninitialised. Otherwise each z-index
		/// gets its own q ... Q container, and the node writer draws only the nodes that match that
		/// z.
		/// </summary>
		public void render(RenderingContext rc, SvgTree tree, MemoryStream destination_stream)
		{
			SvgNode root = tree.getRoot();

			if (root == null)
				return;

			initStream(destination_stream);

			ExtendedMap<int, int> z_indexes = findZIndexes(tree);

			int index = 0;

			foreach (var key_val in z_indexes)
			{
				// The container keeps any state changes made while drawing one z layer from
				// leaking into the next layer.
				beginContainer(null);

				int z = key_val.Key;

				SVGNodeStack stack = new SVGNodeStack();
				stack.push(root);

				NodeWriter writer = NodeWriterFactory.getWriter(root);
				// The last argument is true only for the first pass, which lets the node writer
				// tell the first layer apart from later ones.
				writer.write(this, root, z, index == 0);

				endContainer(null);
				index++;
			}
		}

		/// <summary>
		/// Flips the y axis so SVG's top-down coordinates land correctly in PDF's bottom-up space.
		/// The scale (1, -1) is written first and the translate (0, -height) second, so a point is
		/// translated before it is flipped. With a height of 100, SVG y 0 maps to 100 and y 100
		/// maps to 0. The return value is 2, and the caller must pop that many transforms.
		/// </summary>
		public int setOuterSize(SvgRect size)
		{
			_info.outer_size_X_pts = size.getWidth();
			_info.outer_size_Y_pts = size.getHeight();

			int pushes = 0;

			pushes += scaleTransform(1.0f, -1.0f);
			pushes += translateTransformAndPush(0.0f, -_info.outer_size_Y_pts, "setOuterSize");

			return pushes;
		}

		/// <summary>
		/// Sets a rectangular clip: "re" adds the rectangle, "W" makes it the clip under the
		/// nonzero rule, and "n" ends the path without painting. No q is written and nothing is
		/// pushed, so the clip lasts until the enclosing Q.
		/// </summary>
		public void setClipping(float x, float y, float width, float height)
		{
			_info.inner_width_userspace_pixels = width;
			_info.inner_height_userspace_pixels = height;

			StringBuilder buff = new StringBuilder();
			buff.Append(" ").Append(round(x)).Append(" ").Append(round(y)).Append(" ").Append(round(width)).Append(" ").Append(round(height)).Append(" re W n ");

			write(buff);
		}

		/// <summary>
		/// Rounds to 4 decimal places. scaleTransform uses it to detect scale factors that would
		/// print as zero.
		/// </summary>
		private float roundf(float d)
		{
			return (float)Math.Round(d, 4);
		}

		/// <summary>
		/// Formats a number for the content stream. Any magnitude below 0.00001 is written as "0".
		/// Other values are rounded to 4 decimals before formatting, so 1.234567 becomes 1.2346. An
		/// empty formatted result also falls back to "0".
		/// </summary>
		public static String round(float d)
		{
			if (Math.Abs(d) < 0.00001)
				return "0";

			String text = SvgRect.parseToString((float)Math.Round(d, 4));

			if (text == null || text.Length == 0)
				return "0";

			return text;
		}

		public int scaleTransform(SvgPoint p)
		{
			return scaleTransform(p.x, p.y);
		}

		/// <summary>
		/// A zero scale factor writes nothing and returns 0, so the caller's pop count stays
		/// balanced. A factor that rounds to zero, such as 0.00003, is written as 0.0001 so the
		/// emitted matrix keeps a non-zero entry. The tracked transform still uses the unrounded
		/// value.
		/// </summary>
		public int scaleTransform(float sx, float sy)
		{
			if (sx == 0.0f || sy == 0.0f)
				return 0;

			StringBuilder buff = new StringBuilder();

			String srounded = round(sx);

			if (roundf(sx) == 0.0f)
			{
				srounded = "0.0001";
			}

			String srounded_y = round(sy);

			if (roundf(sy) == 0.0f)
			{
				srounded_y = "0.0001";
			}

			// Copies the current top so that the entry for the enclosing state is left unchanged
			// once the new transform is pushed.
			Transform t = new Transform(_tstack.peek());

			buff.Append("q ").Append(srounded).Append(" 0 0 ").Append(srounded_y).Append(" 0 0 cm");
			write(buff);

			t.multiply(sx, 0.0f, 0.0f, sy, 0.0f, 0.0f);

			_tstack.push(t);

			return 1;
		}

		public int translateTransform(SvgPoint pt)
		{
			return translateTransformAndPush(pt.x, pt.y, "");
		}

		/// <summary>
		/// Writes a translation inside a new q and pushes the updated transform. Each call returns
		/// 1 and needs one matching popTransform.
		/// </summary>
		public int translateTransformAndPush(float dx, float dy, String caller)
		{
			Transform t = new Transform(_tstack.peek());

			StringBuilder buff = new StringBuilder();
			buff.Append("q 1 0 0 1 ").Append(round(dx)).Append(" ").Append(round(dy)).Append(" cm");
			write(buff);

			t.multiply((int)dx, (int)dy, 0.0f);

			_tstack.push(t);
			return 1;
		}

		/// <summary>
		/// Closes one q written by a push method and drops the matching stack entry. Calls must
		/// pair with pushes in reverse order, or the tracked transform drifts from the real one.
		/// </summary>
		public void popTransform(Node node)
		{
			write(" Q");

			_tstack.pop();
		}

		/// <summary>
		/// Opens a save/restore container without changing the transform. The cloned entry keeps
		/// the stack depth equal to the q nesting depth.
		/// </summary>
		public void beginContainer(Node node)
		{
			Transform clone = new Transform(_tstack.peek());

			write("q ");

			_tstack.push(clone);
		}

		public void endContainer(Node node)
		{

			// Closes the container from beginContainer, restoring colour, line width, clip and
			// transform.
			write(" Q ");

			_tstack.pop();
		}

		/// <summary>
		/// Returns 0 without writing when there is no node, when the node does not support
		/// transforms, or when it has no transform. Callers add up these return values to know how
		/// many pops they owe.
		/// </summary>
		public int pushTransform(Node node)
		{
			if (node == null)
				return 0;

			if (!node.getSupportsTransform())
				return 0;

			TransformProperty t = node.getTransformProperty();

			return pushTransform(t.getTransform(), node);
		}

		/// <summary>
		/// Writes the SVG matrix (a b c d e f) as a "cm" inside a new q, multiplies the same six
		/// values into a copy of the top entry, and pushes the result.
		/// </summary>
		public int pushTransform(SvgTransform transform, Node node)
		{
			if (transform == null)
				return 0;

			SvgMatrix m = transform.getMatrix();
			StringBuilder buff = new StringBuilder();

			buff.Append("q ").Append(round(m.getA())).Append(" ").Append(round(m.getB())).Append(" ").Append(round(m.getC())).Append(" ").Append(round(m.getD())).Append(" ").Append(round(m.getE())).Append(" ").Append(round(m.getF())).Append(" cm");

			Transform clone = new Transform(_tstack.peek());

			write(buff);

			clone.multiply(m.getA(), m.getB(), m.getC(), m.getD(), m.getE(), m.getF());

			_tstack.push(clone);

			return 1;
		}

		/// <summary>
		/// Records the graphics state in the resource list so the enclosing resource dictionary can
		/// name it.
		/// </summary>
		private void addExtGState(NamedExtendedGraphicsState pat)
		{
			_info.resource_usage.add("ExtGState", pat);
		}

		/// <summary>
		/// Solid brushes set an "rg" colour. Gradient brushes need the path's bounding box, because
		/// objectBoundingBox units are fractions of it. Any other brush type writes nothing, so the
		/// fill uses whatever colour is already current.
		/// </summary>
		private void setFillColorOnce(StringBuilder exec, IIbexBrush brush, IbexGraphicsPath path)
		{
			if (brush is IbexSolidBrush)
			{
				setFillColorOnce_Solid(exec, (IbexSolidBrush)brush);
			}
			else if (brush is IbexLinearGradientBrush)
			{
				SvgPoint top_left = new SvgPoint();
				SvgPoint bottom_right = new SvgPoint();

				path.getContainingRect(top_left, bottom_right);

				// Converts the corner pair into x, y, width and height. For example, corners
				// (10,20) and (50,80) give x 10, y 20, width 40 and height 60.
				SvgRect rect = new SvgRect(top_left.x, top_left.y, bottom_right.x - top_left.x, bottom_right.y - top_left.y);

				setFillColorOnce_Linear(exec, (IbexLinearGradientBrush)brush, rect);
			}
			else if (brush is IbexRadialGradientBrush)
			{
				SvgPoint top_left = new SvgPoint();
				SvgPoint bottom_right = new SvgPoint();

				path.getContainingRect(top_left, bottom_right);

				SvgRect rect = new SvgRect(top_left.x, top_left.y, bottom_right.x - top_left.x, bottom_right.y - top_left.y);

				setFillColorOnce_Radial(exec, (IbexRadialGradientBrush)brush, rect);
			}
			else
				return;
		}

		/// <summary>
		/// Needs at least three colour components and takes only the first three. Any opacity
		/// graphics state is written before the colour operator.
		/// </summary>
		private void setFillColorOnce_Solid(StringBuilder exec, IbexSolidBrush brush)
		{
			float[] color = PDFColorFactory.getColorVector(_info.rc, brush.getColor());

			if (color == null || color.Length < 3)
				return;

			float opacity = brush.getOpacity();
			opacity = brush.getFillOpacity();

			appendOpacity(exec, opacity, false);

			exec.Append(" ").Append(round(color[0])).Append(" ").Append(round(color[1])).Append(" ").Append(round(color[2])).Append(" rg");
		}

		private void addPattern(ANamedPDFObject pattern)
		{
			_info.resource_usage.add("Pattern", pattern);
		}

		/// <summary>
		/// Writes the rectangle as a closed four-point outline rather than with "re". For example,
		/// x 0, y 0, w 10, h 5 gives "0 0 m 10 0 l 10 5 l 0 5 l h".
		/// </summary>
		private void appendPointsRect(StringBuilder exec, GPRect rect)
		{
			exec.Append(" ").Append(round(rect.x)).Append(" ").Append(round(rect.y)).Append(" m ").Append(round((rect.x + rect.width))).Append(" ").Append(round(rect.y)).Append(" l ").Append(round((rect.x + rect.width))).Append(" ").Append(round((rect.y + rect.height))).Append(" l ").Append(round(rect.x)).Append(" ").Append(round((rect.y + rect.height))).Append(" l ").Append(" h");
		}

		private void appendPointsLineTo(StringBuilder exec, SvgPoint dest)
		{
			exec.Append(" ").Append(round(dest.x)).Append(" ").Append(round(dest.y)).Append(" l ");
		}

		/// <summary>
		/// Writes one move-started subset from breakPathIntoSubsets in order. Moves become "m",
		/// lines "l", curves "c", and elliptic arcs are expanded into cubic curves. Entries of any
		/// other type add nothing.
		/// </summary>
		private void appendPointsList(StringBuilder exec, ExtendedList<Object> pts)
		{
			if (ExtendedList<Object>.empty(pts))
				return;

			foreach (GPPoint each_pt in pts)
			{
				if (each_pt is GPLineTo)
				{
					GPLineTo point = (GPLineTo)each_pt;

					exec.Append(" ").Append(round(point.x)).Append(" ").Append(round(point.y)).Append(" l ");
				}
				else if (each_pt is GPMoveTo)
				{
					GPMoveTo point = (GPMoveTo)each_pt;

					exec.Append(" ").Append(round(point.x)).Append(" ").Append(round(point.y)).Append(" m ");
				}
				else if (each_pt is GPCurveTo)
				{
					GPCurveTo curve = (GPCurveTo)each_pt;

					appendPointsCurve(exec, curve);
				}
				else if (each_pt is GPEllipticArcTo)
				{
					GPEllipticArcTo curve = (GPEllipticArcTo)each_pt;

					appendPointsEllipticArcTo(exec, curve);
				}
			}
		}

		/// <summary>
		/// Full opacity, or the absence of a rendering context, writes nothing. Otherwise the alpha
		/// is scaled by 256 and truncated before the state is requested, so 0.5 asks for 128 and
		/// 0.25 for 64. A "gs" operator is written, the state is registered, and a transparency
		/// group is requested.
		/// </summary>
		private void appendOpacity(StringBuilder exec, float A, bool stroking)
		{
			if (A == 1.0f || _info.rc == null)
				return;

			NamedExtendedGraphicsState gs = _info.rc.createNewGState((int)(256 * A), stroking);

			if (gs != null)
			{
				exec.Append(" /" + gs.getNamedPDFObjectName() + " gs\n");
				addExtGState(gs);
				_info.use_transparency_group = true;
			}
		}

		/// <summary>
		/// Unlike appendOpacity, no "gs" operator is written. The state is only registered and its
		/// number returned for gradient pattern creation. The result is 0 when no context or state
		/// is available.
		/// </summary>
		public int createOpacityExtGState(float A)
		{
			if (_info.rc != null)
			{
				NamedExtendedGraphicsState gs = _info.rc.createNewGState((int)(256 * A), false);
				if (gs != null)
				{
					addExtGState(gs);
					_info.use_transparency_group = true;

					return gs.getNumber();
				}
			}

			return 0;
		}

		/// <summary>
		/// Requests a fully transparent state (alpha 0) and writes its "gs" operator. It does not
		/// set the transparency-group flag.
		/// </summary>
		private void appendOpacityZero(StringBuilder exec, bool stroking)
		{
			if (_info.rc != null)
			{
				NamedExtendedGraphicsState gs = _info.rc.createNewGState(0, stroking);
				if (gs != null)
				{
					exec.Append(" /" + gs.getNamedPDFObjectName() + " gs\n");
					addExtGState(gs);
				}
			}
		}

		/// <summary>
		/// Regroups the flat part list into drawable units. Self-contained parts are passed
		/// through. Each move-to starts a sub-list that takes in the line, curve and arc parts that
		/// follow it. For example, [MoveTo, LineTo, LineTo, ClosePath, Rect] becomes [[MoveTo,
		/// LineTo, LineTo], ClosePath, Rect]. A part of any other type met outside a move run is
		/// discarded at the bottom of the loop.
		/// </summary>
		private ExtendedList<Object> breakPathIntoSubsets(IbexGraphicsPath path)
		{
			ExtendedList<Object> output = new ExtendedList<Object>();

			// Parts are consumed from the front of this working list. The loop ends when it is
			// empty.
			ExtendedList<GPPart> parts = new ExtendedList<GPPart>(path.getParts());

			while (!parts.empty())
			{
				GPPart each = parts.first();

				//
				//	already known to be complete objects
				//
				if (each is GPRect || each is GPCircle || each is GPCurveTo || each is GPClosePath || each is GPEllipse || each is GPText)
				{
					output.push_back(each);
					parts.remove_first();

					continue;
				}

				//
				//	MoveTo can mean the start of multiple Ellipse or multiple LineTo
				//
				if (each is GPMoveTo)
				{
					ExtendedList<Object> sub_list = new ExtendedList<Object>();
					sub_list.push_back(each);

					parts.remove_first();

					if (parts.empty())
					{
						each = null;
					}
					else
					{
						each = parts.first();
					}

					// The run ends at the next move-to, at any other part type, or at the end of
					// the list. The stopping part is left in place for the outer loop.
					while (each is GPLineTo || each is GPCurveTo || each is GPEllipticArcTo)
					{
						sub_list.push_back(each);
						parts.remove_first();

						if (parts.empty())
						{
							each = null;
						}
						else
						{
							each = parts.first();
						}
					}

					if (!ExtendedList<Object>.empty(sub_list))
					{
						output.push_back(sub_list);
					}

					continue;
				}

				parts.remove_first();
			}

			return output;
		}

		//
		//	stroking of the outline of the shape ... e.g. the lines in a rectangle
		//
		public void strokePath(Node node, IbexPen pen, IbexGraphicsPath path, bool rendering_text)
		{
			// The container keeps the stroke colour, width, dash and opacity state written for
			// this path from affecting later drawing.
			beginContainer(node);

			fillOrStrokePath(node, null, pen, path, false, rendering_text);

			endContainer(node);
		}

		//
		//	filling of the content within a shape ... e.g the interior of the rectangle
		//
		public void fillPath(Node node, IIbexBrush brush, IbexGraphicsPath path, bool rendering_text)
		{
			// The container keeps the fill colour, pattern and opacity state written for this path
			// from affecting later drawing.
			beginContainer(node);

			fillOrStrokePath(node, brush, null, path, true, rendering_text);

			endContainer(node);
		}

		/// <summary>
		/// Does nothing if the needed brush or pen is missing, checked before anything is written.
		/// All operators are gathered in one builder and written in a single line at the end. Text
		/// parts are the exception: they flush the builder early so their own output follows it in
		/// the right order.
		/// </summary>
		private void fillOrStrokePath(Node node, IIbexBrush brush, IbexPen pen, IbexGraphicsPath path, bool fill, bool rendering_text)
		{
			if (fill && brush == null)
				return;

			if (!fill && pen == null)
				return;

			// A pre-translated path gets an extra container plus a translation. That makes two q
			// levels, which the two endContainer calls at the end close.
			if (path.getPreTranslate())
			{
				beginContainer(node);

				translateTransformAndPush(path.getPreTranslateX(), path.getPreTranslateY(), "pretranslate");
			}

			StringBuilder exec = new StringBuilder();

			if (fill)
			{
				// Text rendering mode 0 fills glyphs and mode 1 strokes them. It must come before
				// the text is shown, because glyphs are painted by that mode.
				if (rendering_text)
				{
					//	fill text
					exec.Append(" 0 Tr");
				}

				// Colour operators go before the path construction operators, since they may not
				// appear between a path's start and its painting operator.
				setFillColorOnce(exec, brush, path);
			}
			else
			{
				if (rendering_text)
				{
					//	stroke text
					exec.Append(" 1 Tr");
				}

				setStrokeColor(exec, pen);
			}

			//
			//	the subsets of the path will be either
			//
			//	1)	an SVGRect
			//	2)	an SVGCircle
			//	3)	an SVGCurveTo
			//	4)	a collection of SVGMoveTo, SVGLineTo instances
			//

			ExtendedList<Object> subsets = breakPathIntoSubsets(path);

			foreach (var each_path in subsets)
			{
				if (each_path is GPRect)
				{
					//	rectangle
					appendPointsRect(exec, (GPRect)each_path);
				}
				else if (each_path is GPCircle)
				{
					//	circle
					appendPointsCircle(exec, (GPCircle)each_path);
				}
				else if (each_path is GPEllipse)
				{
					//	ellipse
					appendPointsEllipse(exec, (GPEllipse)each_path);
				}
				else if (each_path is GPCurveTo)
				{
					//	one curve
					appendPointsCurve(exec, (GPCurveTo)each_path);
				}
				else if (each_path is ExtendedList<Object>)
				{
					//	points from multiple line commands
					appendPointsList(exec, (ExtendedList<Object>)each_path);
				}
				else if (each_path is GPClosePath)
				{
					//	close path command - not always present
					exec.Append(" h");
				}
				else if (each_path is GPText)
				{
					//	project a string into the current path

					FillOrDrawText(exec, node, brush, pen, (GPText)each_path, fill);
				}
			}

			// "evenodd" selects the even-odd fill operator "f*". Any other value, including null,
			// uses the nonzero operator "f".
			String fill_rule = path.getFillRule();

			// text was painted by its rendering mode (Tr), there is no path to fill or stroke
			if (fill && !rendering_text)
			{
				if (fill_rule == "evenodd")
					exec.Append(" f*");
				else
					exec.Append(" f");
			}
			else if (!rendering_text)
			{
				exec.Append(" S");
			}

			write(exec);

			// Closes the translation's q and then the pre-translate container, in reverse order of
			// opening.
			if (path.getPreTranslate())
			{
				endContainer(node);
				endContainer(node);
			}
		}

		/// <summary>
		/// Adds a node's outline to an existing path, such as a clip path. A &lt;use&gt; node is
		/// first replaced by the node its xlink:href names, after removing a leading "#", so
		/// "#shape1" looks up "shape1". Only rect, path and polygon nodes contribute. Anything
		/// else, or a reference that cannot be resolved, adds nothing.
		/// </summary>
		public void appendPoints(IbexGraphicsPath path, Node node)
		{
			if (node is UseNode)
			{
				String uri = node.getString("xlink:href");

				if (uri == null || uri.Length == 0)
				{
					Logger.getLogger().info("<use> element has missing or null xlink:href");
					return;
				}

				uri = StringHelper.removeLeading(uri, "#");

				Node new_node = node.getInfo().tree.findUsedNode(uri);

				if (new_node == null)
				{
					Logger.getLogger().info("cannot find referenced node for <use> element, xlink:href=\"" + uri + "\"");
					return;
				}

				node = new_node;
			}

			if (node is RectNode)
			{
				IbexGraphicsPath p = new RectNodeWriter().getGraphicsPath(_info.rc, (RectNode)node);
				path.append(p);
			}
			//	used for clipping path, and perhaps pattern path
			else if (node is PathNode)
			{
				IbexGraphicsPath p = new PathNodeWriter().getGraphicsPath(_info.rc, (PathNode)node);
				path.append(p);
			}
			else if (node is PolygonNode)
			{
				IbexGraphicsPath p = new PolygonNodeWriter().getGraphicsPath(_info.rc, (PolygonNode)node);
				path.append(p);
			}
			else
				return;
		}

		/// <summary>
		/// Approximates the circle with four Bezier quarters. It starts at (cx, cy-r) and passes
		/// through (cx-r, cy), (cx, cy+r) and (cx+r, cy) before returning to the start. With centre
		/// (0,0) and r 10, the curves end at (-10,0), (0,10), (10,0) and (0,-10). The clockwise
		/// flag alternates per quarter as passed to Bezier.calculateControlPoints.
		/// </summary>
		private void appendPointsCircle(StringBuilder exec, GPCircle circle)
		{
			if (circle == null)
				return;

			exec.Append(" ").Append(round(circle.cx)).Append(" ").Append(round((circle.cy - circle.r))).Append(" m");
			appendPointsCircleQuarter(exec, circle.cx, (circle.cy - circle.r), (circle.cx - circle.r), circle.cy, circle.r, false);
			appendPointsCircleQuarter(exec, (circle.cx - circle.r), circle.cy, circle.cx, (circle.cy + circle.r), circle.r, true);
			appendPointsCircleQuarter(exec, circle.cx, (circle.cy + circle.r), (circle.cx + circle.r), circle.cy, circle.r, false);
			appendPointsCircleQuarter(exec, (circle.cx + circle.r), circle.cy, circle.cx, (circle.cy - circle.r), circle.r, true);
		}

		private void appendPointsCurve(StringBuilder exec, GPCurveTo curve)
		{
			if (curve == null)
				return;

			exec.Append(" ").Append(round(curve.x1)).Append(" ").Append(round(curve.y1)).Append(" ").Append(round(curve.x2)).Append(" ").Append(round(curve.y2)).Append(" ").Append(round(curve.end.x)).Append(" ").Append(round(curve.end.y)).Append(" c");
		}

		/// <summary>
		/// Unscaled form of the quarter-curve writer, used for circles.
		/// </summary>
		private void appendPointsCircleQuarter(StringBuilder exec, float startx, float starty, float endx, float endy, float radius, bool clockwise)
		{
			SvgPoint curve_start = new SvgPoint(startx, starty);
			SvgPoint curve_end = new SvgPoint(endx, endy);

			appendPointsCircleQuarterScaled(exec, curve_start, curve_end, radius, clockwise, false, 1.0f, 1.0f);
		}

		/// <summary>
		/// Computes control points for a circular quarter arc of the given radius. When scale_x
		/// differs from 1 by more than 0.00001, both control points and one endpoint are stretched
		/// horizontally. scale_start picks which endpoint. Only the end point is written, because
		/// the start is where the previous segment ended.
		/// </summary>
		private void appendPointsCircleQuarterScaled(StringBuilder exec, SvgPoint curve_start, SvgPoint curve_end, float radius, bool clockwise, bool scale_start, float scale_x, float scale_y)
		{
			BezierResultF result = Bezier.calculateControlPoints(clockwise, curve_start, curve_end, radius);

			if (scale_x > 1.00001f || scale_x < 0.99999f)
			{
				SvgMatrix m = new SvgMatrix().scaleNonUniform(scale_x, 1.0f);

				m.transformPoint(result.control1);
				m.transformPoint(result.control2);

				if (scale_start)
				{
					m.transformPoint(curve_start);
				}
				else
				{
					m.transformPoint(curve_end);
				}
			}

			exec.Append(" ").Append(round(result.control1.x)).Append(" ").Append(round(result.control1.y)).Append(" ").Append(round(result.control2.x)).Append(" ").Append(round(result.control2.y)).Append(" ").Append(round(curve_end.x)).Append(" ").Append(round(curve_end.y)).Append(" c");
		}

		/// <summary>
		/// Draws an ellipse centred on the origin by stretching a circle of radius height
		/// horizontally by width/height. Non-positive sizes write nothing. For example, width 20
		/// and height 10 give radius 10 and scale 2, and the curve ends land at (-20,0), (0,10),
		/// (20,0) and (0,-10). Width and height therefore act as the horizontal and vertical radii.
		/// </summary>
		private void appendPointsEllipse(StringBuilder exec, GPEllipse ellipse)
		{
			if (ellipse == null || ellipse.width <= 0.0f || ellipse.height <= 0.0f)
				return;

			float radius = ellipse.height;

			float x_scale = ellipse.width / ellipse.height;

			exec.Append(" ").Append(round(0.0f)).Append(" ").Append(round(-radius)).Append(" m");

			appendPointsCircleQuarterScaled(exec, new SvgPoint(0, -radius), new SvgPoint(-radius, 0), radius, false, false, x_scale, 1.0f);
			appendPointsCircleQuarterScaled(exec, new SvgPoint(-radius, 0), new SvgPoint(0, radius), radius, true, true, x_scale, 1.0f);
			appendPointsCircleQuarterScaled(exec, new SvgPoint(0, radius), new SvgPoint(radius, 0), radius, false, false, x_scale, 1.0f);
			appendPointsCircleQuarterScaled(exec, new SvgPoint(radius, 0), new SvgPoint(0, -radius), radius, true, true, x_scale, 1.0f);
		}

		/// <summary>
		/// Converts an SVG endpoint arc into centre form: corrected radii, centre, and start and
		/// sweep angles in degrees. The chord's half-difference is rotated by minus the x-axis
		/// rotation to give x1_ and y1_. Radii too small to span the endpoints are scaled up. For
		/// example, start (0,0), end (10,0), rx = ry = 2 and no rotation give x1_ -5 and a check
		/// value of 25/4 = 6.25. The radii grow by 2.5 to 5, square becomes 0, and the centre is
		/// the chord midpoint (5,0).
		/// </summary>
		internal static ArcParameters GetCalculatedArcValues(GPEllipticArcTo curve)
		{
			ArcParameters ret = new ArcParameters();
			SvgPoint p1 = curve.start;
			SvgPoint p2 = curve.end;

			float x1 = p1.x;
			float y1 = p1.y;
			float x2 = p2.x;
			float y2 = p2.y;

			double dx2 = (double)(x1 - x2) / 2.0;
			double dy2 = (double)(y1 - y2) / 2.0;

			double angle = ((double)curve.x_axis_rotation * Math.PI) / 180.0;
			double cosAngle = Math.Cos(angle);
			double sinAngle = Math.Sin(angle);

			double x1_ = cosAngle * dx2 + sinAngle * dy2;
			double y1_ = -sinAngle * dx2 + cosAngle * dy2;

			double rx = Math.Abs(curve.rx);
			double ry = Math.Abs(curve.ry);
			double Px = x1_ * x1_;
			double Py = y1_ * y1_;

			// check that radii are large enough
			double radiiCheck = Px / (rx * rx) + Py / (ry * ry);

			// A check value above 1 means no ellipse with these radii passes through both points.
			// Multiplying both radii by its square root makes the ellipse just fit.
			if (radiiCheck > 1)
			{
				rx = Math.Sqrt(radiiCheck) * rx;
				ry = Math.Sqrt(radiiCheck) * ry;
			}

			double index1 = 1.0d;

			// Of the two centres that fit, the one on the negative-root side is used when the
			// large-arc and sweep flags are equal, and the positive one otherwise.
			if (curve.large_arc_flag == curve.sweep_flag)
			{
				index1 = -1.0d;
			}

			double square = (rx * rx * ry * ry - rx * rx * Py - ry * ry * Px) / (rx * rx * Py + ry * ry * Px);

			// Floating-point error can push the numerator slightly below zero when the radii were
			// just enlarged. Clamping keeps Sqrt from returning NaN and puts the centre on the
			// chord midpoint.
			if (square < 0)
			{
				square = 0;
			}

			double root = ((double)index1 * Math.Sqrt(square));

			double cx_ = root * (rx * y1_ / ry);
			double cy_ = root * -(ry * x1_ / rx);

			double cx = (double)(x1 + x2) / 2.0;
			double cy = (double)(y1 + y2) / 2.0;

			// Rotates the centre offset back by the x-axis rotation and adds the chord midpoint,
			// giving the centre in the path's own coordinates.
			double tcx = cx + (cosAngle * cx_ - sinAngle * cy_);
			double tcy = cy + (sinAngle * cx_ + cosAngle * cy_);

			// vectors from the centre to the start and end points
			double ux = x1_ - cx_;
			double uy = y1_ - cy_;
			double vx = -x1_ - cx_;
			double vy = -y1_ - cy_;

			// start angle
			double length = Math.Sqrt(ux * ux + uy * uy);
			double sign = 1.0d;

			// The arc-cosine alone only gives 0 to 180 degrees, so the sign of uy chooses between
			// the upper and lower half.
			if (uy < 0)
			{
				sign = -1.0d;
			}

			double dAngleStart = sign * Math2.Acos(ux / length);
			dAngleStart = dAngleStart * 180.0 / Math.PI;

			// angle extent
			length = Math.Sqrt((ux * ux + uy * uy) * (vx * vx + vy * vy));
			double dot = ux * vx + uy * vy;
			sign = 1.0d;

			// The sign of the cross product gives the turning direction from the start vector to
			// the end vector.
			if (ux * vy - uy * vx < 0)
			{
				sign = -1.0d;
			}

			double dAngleExtent = sign * Math2.Acos(dot / length);
			dAngleExtent = dAngleExtent * 180.0 / Math.PI;

			// Makes the sweep direction match sweep_flag: negative when the flag is false,
			// positive when it is true. For example, an extent of 90 with sweep_flag false becomes
			// -270.
			if (!curve.sweep_flag && dAngleExtent > 0)
				dAngleExtent -= 360;
			else if (curve.sweep_flag && dAngleExtent < 0)
				dAngleExtent += 360;

			// The remainder keeps both angles strictly between -360 and 360, keeping the sign of
			// the original value.
			dAngleExtent %= 360;
			dAngleStart %= 360;

			ret.CorrRx = (float)rx;
			ret.CorrRy = (float)ry;
			ret.Cx = (float)tcx;
			ret.Cy = (float)tcy;
			ret.AngleStart = (float)dAngleStart;
			ret.AngleExtent = (float)dAngleExtent;

			return ret;
		}

		/// <summary>
		/// Returns the angle whose tangent is the square root of sqrd1Tod2 times tan(angle). The
		/// result is placed back in the input's quadrant, sign and whole turns. The first-quadrant
		/// value comes from the arc-cosine, and the quadrant from |angle| / 90 masked to 0 to 3.
		/// With an aspect of 1 the angle comes back unchanged: 120 gives a cosine of 0.5, which is
		/// 60 degrees, and quadrant 1 turns that into 180 - 60 = 120.
		/// </summary>
		private double ConvertArcAngle(float sqrd1Tod2, float angle)
		{
			// Convert to radians.
			double t = Math2.toRadians(angle);

			// Compute the tangent.
			double tan = Math2.Tan(t);

			// Compute the cosine.
			double cos = 1 / Math.Sqrt(sqrd1Tod2 * (tan * tan) + 1);
			cos = Math2.Acos(cos);

			// Convert to degrees.
			double ret = Math2.toDegrees(cos);

			// Compute the quadrant.
			int quadrant = (int)Math.Abs(angle) / 90;

			// Quadrant 1 mirrors about 90 degrees, quadrant 2 adds to 180, and quadrant 3 mirrors
			// about 360. Quadrant 0 keeps the first-quadrant value.
			switch (quadrant & 0x3)
			{
				case 1:
					ret = 180 - ret;
					break;
				case 2:
					ret = 180 + ret;
					break;
				case 3:
					ret = 360 - ret;
					break;
				default:
					break;
			}

			// Adjust angle sign based on whether angle is
			// negative.
			if (angle < 0)
				ret = -ret;

			// Add appropriate multiple of 360 to ensure the
			// same quadrant as the original angle.
			ret += ((int)(angle / 360)) * 360;

			return ret;
		}

		/// <summary>
		/// Builds an open Arc2D inside the bounding box x, y, width and height. Sweeps of 360 or
		/// more are clamped to one full turn. Start and end angles are both converted with the
		/// box's squared aspect ratio, the extent is their difference, and both are passed negated.
		/// </summary>
		private Arc2D makeArc(
			float x, float y,
			float width, float height,
			float startAngle, float sweepAngle)
		{
			if (sweepAngle >= 360)
			{
				sweepAngle = 360;
			}

			float aspect = width / height;
			float sqrd1Tod2 = aspect * aspect;
			float angleStartArc = (float)ConvertArcAngle(sqrd1Tod2, startAngle);
			float angleExtentArc = (float)ConvertArcAngle(sqrd1Tod2,
																				startAngle + sweepAngle)
																				- angleStartArc;

			Arc2D arc = new Arc2D((float)x, (float)y,
														(float)width, (float)height,
														(float)-angleStartArc, (float)-angleExtentArc,
														arc_types.open);

			return arc;
		}

		private void appendPointsCubic(StringBuilder exec, SvgPoint curve_end, SvgPoint control1, SvgPoint control2)
		{
			exec.Append(" ").Append(round(control1.x)).Append(" ").Append(round(control1.y)).Append(" ").Append(round(control2.x)).Append(" ").Append(round(control2.y)).Append(" ").Append(round(curve_end.x)).Append(" ").Append(round(curve_end.y)).Append(" c");
		}

		/// <summary>
		/// A zero-length arc, where start equals end, writes nothing. Otherwise the centre form is
		/// boxed as centre minus radii with a size of twice the radii. For example, centre (5,0)
		/// with radii 5 gives the box (0,-5,10,10). Every iterated point is then rotated about the
		/// centre by x_axis_rotation.
		/// </summary>
		private void appendPointsEllipticArcTo(StringBuilder exec, GPEllipticArcTo curve)
		{
			if (curve == null)
			{
				return;
			}

			if (curve.start.x == curve.end.x && curve.start.y == curve.end.y)
			{
				return;
			}

			ArcParameters arcValues = GetCalculatedArcValues(curve);

			if (arcValues == null)
			{
				return;
			}

			Arc2D arc = makeArc(arcValues.Cx - arcValues.CorrRx, arcValues.Cy - arcValues.CorrRy, arcValues.CorrRx * 2, arcValues.CorrRy * 2, arcValues.AngleStart, arcValues.AngleExtent);

			if (arc == null)
			{
				return;
			}

			SvgMatrix m = null;

			if (curve.x_axis_rotation != 0)
			{
				SvgTransform tmp_t = new SvgTransform();
				tmp_t.setRotate(curve.x_axis_rotation, arcValues.Cx, arcValues.Cy);
				m = tmp_t.getMatrix();
			}
			else
			{
				m = new SvgMatrix();
			}

			//
			//	this class ArcIterator will not vertically flip the values.
			//	

			ArcIterator i = new ArcIterator(arc);

			// Move-to segments are skipped because the current point already sits at the arc
			// start. Line segments become "l" and cubic segments become "c". Close segments and
			// unknown commands add nothing.
			while (!i.isDone())
			{
				SvgPoint first = null;

				float[] vals = new float[6];
				int cmd = i.currentSegment(vals);

				switch (cmd)
				{
					default:
						break;

					case ArcIterator.SEG_CLOSE:
						break;

					case ArcIterator.SEG_MOVETO:
						break;

					case ArcIterator.SEG_LINETO:
						first = new SvgPoint(vals[0], vals[1]);
						m.transformPoint(first);
						appendPointsLineTo(exec, first);
						break;

					case ArcIterator.SEG_CUBICTO:
						SvgPoint control1 = new SvgPoint(vals[0], vals[1]);
						SvgPoint control2 = new SvgPoint(vals[2], vals[3]);
						first = new SvgPoint(vals[4], vals[5]);

						m.transformPoint(control1);
						m.transformPoint(control2);
						m.transformPoint(first);

						appendPointsCubic(exec, first, control1, control2);
						break;
				}

				i.next();
			}
		}

		//
		//	obtain font handle and font size ... based on properties
		//
		public static SvgFontData getFontHandleAndFontSize(RenderingContext rc, Node node)
		{
			SvgFontData data;

			String font_family = node.getFontFamily().getString();
			String font_style = node.getFontStyle().getString();
			String font_weight = node.getFontWeight().getString();
			String font_size_property = node.getFontSizeProperty().getString();

			FOBlock block = new FOBlock(rc);
			block.setProperty(Property.FONT_FAMILY, font_family);
			block.setProperty(Property.FONT_SIZE, font_size_property);
			block.setProperty(Property.FONT_STYLE, font_style);
			block.setProperty(Property.FONT_WEIGHT, font_weight);

			data.font_size_pts = ((float)block.get(Property.FONT_SIZE).getMps(block)) * 0.001f;
			data.font_handle = rc.getFontHandle(block);

			return data;
		}

		//
		//	obtain font handle and font size ... based on properties
		//
		public static SvgFontData getFontHandle(RenderingContext rc, Node node, int code_point)
		{
			SvgFontData data;

			String font_family = node.getFontFamily().getString();
			String font_style = node.getFontStyle().getString();
			String font_weight = node.getFontWeight().getString();
			String font_size_property = node.getFontSizeProperty().getString();

			FOBlock block = new FOBlock(rc);
			block.setProperty(Property.FONT_FAMILY, font_family);
			block.setProperty(Property.FONT_SIZE, font_size_property);
			block.setProperty(Property.FONT_STYLE, font_style);
			block.setProperty(Property.FONT_WEIGHT, font_weight);

			data.font_size_pts = ((float)block.get(Property.FONT_SIZE).getMps(block)) * 0.001f;
			data.font_handle = rc.getFontHandle(block, code_point);

			return data;
		}

		//
		//	use text for projection into the SVG path, and/or use them directly in the SVG image
		//
		private void FillOrDrawText(StringBuilder exec, Node node, IIbexBrush brush, IbexPen pen, GPText gptext, bool fill)
		{
			write(exec);
			exec.Length = 0;

			String text = gptext.getBuffer();

			if (StringHelper.empty(text))
				return;

			SvgFontData data;

			if (text.Length > 0)
			{
				data = getFontHandle(_info.rc, node, text[0]);
			}
			else
			{
				data = getFontHandleAndFontSize(_info.rc, node);
			}

			// The run takes the resolved size and font. The text's letters are appended to it
			// before it is written as PDF.
			Run run = new Run(data.font_size_pts, data.font_handle, 0);

			//
			//	convert the characters into simple letters
			//


			ExtendedList<Object> letters = run.convertStringToLetters(_info.rc, text, data.font_handle);

			foreach (var each in letters)
			{
				run.push_back((Letter)each);
			}

			ILogicalFont logical_font = _info.rc.getFont(data.font_handle);

			IPhysicalFont physical_font = _info.rc.getPhysicalFontFromLogicalFont(_info.rc, logical_font);

			//
			//	save and associate the fond
			//

			_info.rc.getCatalog().addFont(physical_font);
			_info.resource_usage.add("Font", (ANamedPDFObject)physical_font);

			TextStateRGB tsrgb = new TextStateRGB();

			//	position the text

			_writer.Flush();

			_info.rc.pushStream(_writer.BaseStream);

			//	move the text adjustment after the transform

			float tx = 0.0f;

			// The text origin becomes a translation of its own, so the text operators can start at
			// the local origin. It is undone by the popTransform after endText.
			translateTransformAndPush(gptext.getX() + tx, gptext.getY(), "text xy");

			run.establishFont(_info.rc, tsrgb, data.font_handle);

			float scaling = 100.0f;

			// When a forced text length is set and the natural length is non-zero, their ratio
			// becomes the horizontal scaling. For example, forced 120 over natural 100 gives 1.2.
			if (gptext.forced_length != null && gptext.unforced_length != 0.0f)
			{
				scaling = gptext.forced_length.getFloat() / gptext.unforced_length;
				tsrgb.setHorizontalScaling(_info.rc, scaling);
			}

			tsrgb.beginText(_info.rc);
			run.writeAsPDF(_info.rc, tsrgb, true, true, null, true);
			tsrgb.endText(_info.rc);

			popTransform(node);

			String decoration = gptext.getDecoration();

			// An underline is drawn after the text, using the same translated origin. A solid fill
			// brush is turned into a one-unit pen of its colour, so filled text gets an underline
			// stroked in the fill colour.
			if ("underline".Equals(decoration))
			{
				//
				//	take underline color from brush or pen
				//
				FOColour colour = null;

				float STRIKE_STANDARD_SIZE = data.font_size_pts * 1.2f;
				int underline_offset = 0;
				// Font metrics are scaled by the font size in points. The width is the text length
				// times 1000 before all are passed positionally to handleUnderline.
				int kerning = (int)(logical_font.getUnderlineOffset() * data.font_size_pts);
				int width = (int)(gptext.getLen() * 1000);
				int ypos = (int)(logical_font.getUnderlineThickness() * data.font_size_pts);

				translateTransformAndPush(gptext.getX() + tx, gptext.getY(), "underline xy");

				if (brush is IbexSolidBrush)
				{
					IbexSolidBrush solid = (IbexSolidBrush)brush;
					pen = new IbexPen(solid.getColor().value, 1.0f, 1.0f, null, null, null, 0);
				}

				if (pen != null)
				{
					StringBuilder exec_pen = new StringBuilder();

					setStrokeColorOnly(exec_pen, pen);
					// The stroke colour goes through the rendering context, not the writer, so it
					// lands in order with the context's underline output.
					_info.rc.write(exec_pen.ToString());
				}

				tsrgb.handleUnderline(_info.rc, 0, underline_offset, kerning, width, ypos, colour);

				popTransform(node);
			}

			_info.rc.popStream();
		}

		//
		//	push clipping path on stack
		//
		public int pushClip(SvgRect rect)
		{
			if (rect == null)
				return 0;

			StringBuilder exec = new StringBuilder();

			exec.Append(" q ").Append(round(rect.getX())).Append(" ").Append(round(rect.getY())).Append(" ").Append(round(rect.getWidth())).Append(" ").Append(round(rect.getHeight())).Append("  re W n ");

			write(exec);

			_tstack.push(_tstack.peek());

			return 1;
		}

		//
		//	push clipping path on stack
		//
		public int pushClip(IbexGraphicsPath path)
		{
			StringBuilder exec = new StringBuilder();

			ExtendedList<Object> subsets = breakPathIntoSubsets(path);

			foreach (Object each_path in subsets)
			{
				if (each_path is GPRect)
				{
					//	rectangle
					appendPointsRect(exec, (GPRect)each_path);
				}
				else if (each_path is GPCircle)
				{
					//	circle
					appendPointsCircle(exec, (GPCircle)each_path);
				}
				else if (each_path is GPEllipse)
				{
					//	ellipse
					appendPointsEllipse(exec, (GPEllipse)each_path);
				}
				else if (each_path is GPCurveTo)
				{
					//	one curve
					appendPointsCurve(exec, (GPCurveTo)each_path);
				}
				else if (each_path is ExtendedList<Object>)
				{
					//	points from multiple line commands
					appendPointsList(exec, (ExtendedList<Object>)each_path);
				}
				else if (each_path is GPClosePath)
				{
					//	close path command - not always present
					exec.Append(" h");
				}
				else if (each_path is GPText)
				{
					Logger.getLogger().info("using text as a clip-path is not supported");
				}
			}

			write(" q ");
			write(exec);
			write(" W n");

			Transform clone = new Transform(_tstack.peek());
			_tstack.push(clone);

			return 1;
		}

		/// <summary>
		/// Gives node writers access to the rendering context that holds the catalog, fonts and
		/// output.
		/// </summary>
		public RenderingContext getRC()
		{
			return _info.rc;
		}

		//
		//	render an image as a Video Object
		//
		public void ReferenceExternalImage_Vector(RenderingContext pdf_rc, VectorImage logical_image, SvgRect dest_rect, int image_width_mps, int image_height_mps)
		{
			if (pdf_rc == null || logical_image == null)
				return;

			//
			//	create an XObject from the logical Video
			//
			pdf_rc.createImageXObjectIfNeeded(logical_image);

			XObject x_object = logical_image.getXObject();

			if (x_object == null)
				return;

			StringBuilder exec = new StringBuilder();

			float y_offset = 200.0f;
			float x_offset = 0.0f;
			float y_offset_ = 0.0f;

			if (dest_rect != null)
			{
				y_offset = dest_rect.getHeight();
				x_offset = dest_rect.getX();
				y_offset_ = dest_rect.getY();
			}

			Transform t = new Transform(1.0f, 0, 0, 1.0f, x_offset, y_offset_);

			float x_scale = 1.0f;
			float y_scale = 1.0f;

			//
			//	resize image correctly
			//
			int actual_width_mps = logical_image.getWidthMps();
			int actual_height_mps = logical_image.getHeightMps();

			// A zero image dimension keeps a scale of 1 on that axis rather than dividing by zero.
			if (actual_width_mps != 0)
			{
				x_scale = (((float)dest_rect.getWidth()) * 1000.0f) / actual_width_mps;
			}

			if (actual_height_mps != 0)
			{
				y_scale = (((float)dest_rect.getHeight()) * 1000.0f) / actual_height_mps;
			}

			t.multiply(x_scale, 0, 0, y_scale, 0, 0);
			t.fixupExponents();

			//	provoke drawing the image
			exec.Append(" q 1 0 0 -1 1 ").Append(round(y_offset)).Append(" cm");
			write(exec.ToString());

			exec.Length = 0;

			exec.Append(" ").Append(round(t.m11)).Append(" ").Append(round(t.m12)).Append(" ").Append(round(t.m21)).Append(" ").Append(round(t.m22)).Append(" ").Append(round(t.dx)).Append(" ").Append(round(-t.dy)).Append(" cm");

			write(exec.ToString());

			exec.Length = 0;

			exec.Append(" ").Append(" /").Append(x_object.getName().getValue()).Append(" Do Q ");

			write(exec.ToString());


			//
			//	necessary for all objects in a compound object - resource list
			//

			_info.resource_usage.add("XObject", x_object);

			//
			//	record that this object is used by the document catalog
			//

			Catalog cat = pdf_rc.getCatalog();

			if (cat != null)
			{
				//	add objects which need to ensure they are written
				cat.addUnwrittenObject(new RenderedObject(pdf_rc, x_object));
				addUnwrittenAdditionalObjectsToCatalog(pdf_rc, cat, x_object);
			}
		}

		//
		//	render an image as a flat Video Object
		//
		public void ReferenceExternalImage_Bitmap(RenderingContext pdf_rc, LogicalImage logical_image, SvgRect dest_rect)
		{
			if (pdf_rc == null || logical_image == null)
				return;

			//
			//	create an XObject from the logical Video
			//
			pdf_rc.createImageXObjectIfNeeded(logical_image);

			XObject x_object = logical_image.getXObject();

			if (x_object == null)
				return;

			StringBuilder exec = new StringBuilder();

			float width = 200;
			float height = 200;
			float x_offset = 0.0f;
			float y_offset = 0.0f;

			if (dest_rect != null)
			{
				width = dest_rect.getWidth();
				height = dest_rect.getHeight();
				x_offset = dest_rect.getX();
				y_offset = dest_rect.getY();
			}

			//
			//	provoke drawing the image
			//
			exec.Append(" q 1 0 0 -1 1 ").Append(round(height)).Append(" cm");
			write(exec.ToString());

			exec.Length = 0;

			exec.Append(" ").Append(round(width)).Append(" 0 0 ").Append(round(height)).Append(" ").Append(round(x_offset)).Append(" ").Append(round(-y_offset)).Append(" cm"
			).Append(" /").Append(x_object.getName().getValue()).Append(" Do Q ");

			write(exec.ToString());


			//
			//	necessary for all objects in a compound object - resource list
			//

			_info.resource_usage.add("XObject", x_object);

			//
			//	record that this object is used by the document catalog
			//
			Catalog cat = pdf_rc.getCatalog();

			// Without a catalog, the image is referenced in this stream and its resource list but
			// not queued in the catalog.
			if (cat == null)
				return;

			//	add objects which need to ensure they are written

			int obj_index = cat.addUnwrittenObjectAndFlush(new RenderedObject(pdf_rc, x_object));

			addUnwrittenAdditionalObjectsToCatalog(pdf_rc, cat, x_object);
		}

		/// <summary>
		/// Queues each of the XObject's additional objects in the catalog as well. Each one is cast
		/// to PDFObject. A null list adds nothing.
		/// </summary>
		private void addUnwrittenAdditionalObjectsToCatalog(RenderingContext pdf_rc, Catalog catalog, XObject x_object)
		{
			if (catalog == null)
				return;

			ExtendedList<Object> additional_objects = x_object.getAdditionalObjects();

			if (additional_objects == null)
				return;

			foreach (var each in additional_objects)
			{
				catalog.addUnwrittenObject(new RenderedObject(pdf_rc, (PDFObject)each));
			}
		}

		private float xMin(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling)
		{
			return 0;
		}

		/// <summary>
		/// Centres the scaled viewBox in the container. For example, a container width of 200, a
		/// viewBox width of 100 and a scale of 1.5 give (200 - 150) / 2 = 25.
		/// </summary>
		private float xMid(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling)
		{
			return ((containing_rect.getWidth() - viewBox.width * scaling.x) / 2.0f);
		}

		/// <summary>
		/// Aligns the scaled viewBox to the far edge. With the same numbers, 200 - 150 = 50.
		/// </summary>
		private float xMax(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling)
		{
			return (containing_rect.getWidth() - viewBox.width * scaling.y);
		}

		private float yMin(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling)
		{
			return 0;
		}

		/// <summary>
		/// Centres vertically. For example, a container height of 100, a viewBox height of 200 and
		/// a scale of 0.5 give (100 - 100) / 2 = 0.
		/// </summary>
		private float yMid(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling)
		{
			return ((containing_rect.getHeight() - viewBox.height * scaling.y) / 2.0f);
		}

		private float yMax(SvgViewbox viewBox, SvgRect containing_rect, SvgPoint scaling)
		{
			return (containing_rect.getHeight() - viewBox.height * scaling.y);
		}

		/// <summary>
		/// Computes the viewBox-to-container mapping for preserveAspectRatio. An empty viewBox
		/// gives identity. Align "none" keeps separate x and y scales. Otherwise "meet" takes the
		/// smaller scale, and anything else takes the larger. For example, with a 200x100 container
		/// and a 100x100 viewBox, meet gives 1 and xMidYMid a translation of (50,0). Slice gives 2
		/// and a translation of (0,-50). An unrecognised align string keeps the uniform scale with
		/// no translation.
		/// </summary>
		private void fitToViewBox(String align, String meet, SvgViewbox viewBox, SvgRect containing_rect, SvgPoint out_translate, SvgPoint out_scale)
		{
			out_translate.x = 0.0f;
			out_translate.y = 0.0f;
			out_scale.x = 1.0f;
			out_scale.y = 1.0f;

			if (viewBox.getIsEmpty())
				return;

			out_scale.x = containing_rect.getWidth() / viewBox.width;
			out_scale.y = containing_rect.getHeight() / viewBox.height;

			if (!"none".Equals(align))
			{
				if ("meet".Equals(meet))
				{
					out_scale.x = Math.Min(out_scale.x, out_scale.y);
				}
				else
				{
					out_scale.x = Math.Max(out_scale.x, out_scale.y);
				}

				out_scale.y = out_scale.x;

				//	translate
				if ("xMinYMin".Equals(align))
				{
					out_translate.x = xMin(viewBox, containing_rect, out_scale);
					out_translate.y = yMin(viewBox, containing_rect, out_scale);
				}
				else if ("xMidYMin".Equals(align))
				{
					out_translate.x = xMid(viewBox, containing_rect, out_scale);
					out_translate.y = yMin(viewBox, containing_rect, out_scale);
				}
				else if ("xMaxYMin".Equals(align))
				{
					out_translate.x = xMax(viewBox, containing_rect, out_scale);
					out_translate.y = yMin(viewBox, containing_rect, out_scale);
				}
				else if ("xMinYMid".Equals(align))
				{
					out_translate.x = xMin(viewBox, containing_rect, out_scale);
					out_translate.y = yMid(viewBox, containing_rect, out_scale);
				}
				else if ("xMidYMid".Equals(align))
				{
					out_translate.x = xMid(viewBox, containing_rect, out_scale);
					out_translate.y = yMid(viewBox, containing_rect, out_scale);
				}
				else if ("xMaxYMid".Equals(align))
				{
					out_translate.x = xMax(viewBox, containing_rect, out_scale);
					out_translate.y = yMid(viewBox, containing_rect, out_scale);
				}
				else if ("xMinYMax".Equals(align))
				{
					out_translate.x = xMin(viewBox, containing_rect, out_scale);
					out_translate.y = yMax(viewBox, containing_rect, out_scale);
				}
				else if ("xMidYMax".Equals(align))
				{
					out_translate.x = xMid(viewBox, containing_rect, out_scale);
					out_translate.y = yMax(viewBox, containing_rect, out_scale);
				}
				else if ("xMaxYMax".Equals(align))
				{
					out_translate.x = xMax(viewBox, containing_rect, out_scale);
					out_translate.y = yMax(viewBox, containing_rect, out_scale);
				}
			}
		}

		/// <summary>
		/// Reads the element's preserveAspectRatio and computes the mapping. When render_results is
		/// set, it writes the translation first and the scale second, so offsets stay in container
		/// units. It returns the number of pushes: 2 normally, or 1 when a scale factor is zero.
		/// </summary>
		public int fitToViewbox(Node element, SvgRect containing_rect, SvgViewbox viewbox, SvgPoint out_translation, SvgPoint out_scaling, bool render_results)
		{
			PreserveAspectRatioProperty preserveAspectRatio = element.getPreserveAspectRatioProperty();

			String align = preserveAspectRatio.getAlign();
			String meet = preserveAspectRatio.getMeet();

			fitToViewBox(align, meet, viewbox, containing_rect, out_translation, out_scaling);

			int pushes = 0;

			if (render_results)
			{
				pushes += translateTransformAndPush(out_translation.x, out_translation.y, "fitToViewbox");
				pushes += scaleTransform(out_scaling.x, out_scaling.y);
			}

			return pushes;
		}

		/// <summary>
		/// A width below 0.00001 returns before writing anything, so stroking then uses the current
		/// state. Missing colour components default to 0, and a fourth component replaces the
		/// stroke opacity. Dash entries are written in pairs with phase 0, and arrays shorter than
		/// two write no dash. Caps map round to 1, square to 2 and others to 0. Joins map round to
		/// 1, bevel to 2 and others to 0. A null cap or join leaves the current setting. The miter
		/// limit is always written.
		/// </summary>
		public void setStrokeColor(StringBuilder exec, IbexPen pen)
		{
			float thickness_pts = pen.getStrokeWidth();

			//	not yet ready to accept zero lines

			if (thickness_pts < 0.00001f)
				return;

			float[] rgb = PDFColorFactory.getColorVector(_info.rc, pen.getColor());
			float r = 0.0f;
			float g = 0.0f;
			float b = 0.0f;
			float A = pen.getStrokeOpacity();

			if (rgb != null)
			{
				if (rgb.Length != 0)
				{
					r = (float)rgb[0];
				}

				if (rgb.Length > 1)
				{
					g = (float)rgb[1];
				}

				if (rgb.Length > 2)
				{
					b = (float)rgb[2];
				}

				if (rgb.Length > 3)
				{
					A = (float)rgb[3];
				}
			}

			appendOpacity(exec, A, true);

			exec.Append(" ").Append(round(r)).Append(" ").Append(round(g)).Append(" ").Append(round(b)).Append(" RG ").Append(round(thickness_pts)).Append(" w");

			float[] dash_array = pen.getDashArray();

			if (!(dash_array == null || dash_array.Length < 2))
			{
				exec.Append(" [");

				for (int i = 0; i < dash_array.Length; i += 2)
				{
					exec.Append(" ").Append(round(dash_array[i])).Append(" ").Append(round(dash_array[i + 1]));
				}

				exec.Append("] 0 d ");
			}

			String cap = pen.getLineCap();

			if (cap != null)
			{
				if ("round".Equals(cap))
				{
					exec.Append(" 1 J");
				}
				else if ("square".Equals(cap))
				{
					exec.Append(" 2 J");
				}
				else
				{
					exec.Append(" 0 J");
				}
			}

			String join = pen.getLineJoin();

			if (join != null)
			{
				if ("round".Equals(join))
				{
					exec.Append(" 1 j");
				}
				else if ("bevel".Equals(join))
				{
					exec.Append(" 2 j");
				}
				else
				{
					exec.Append(" 0 j");
				}
			}

			float miter_limit = pen.getMiterLimit();

			exec.Append(" ").Append(round(miter_limit)).Append(" ").Append("M");
		}

		/// <summary>
		/// Same colour and opacity handling as setStrokeColor, but writes only the "RG" colour,
		/// with no width, dash, cap, join or miter settings.
		/// </summary>
		public void setStrokeColorOnly(StringBuilder exec, IbexPen pen)
		{
			float[] rgb = PDFColorFactory.getColorVector(_info.rc, pen.getColor());
			float r = 0.0f;
			float g = 0.0f;
			float b = 0.0f;
			float A = pen.getStrokeOpacity();

			if (rgb != null)
			{
				if (rgb.Length != 0)
				{
					r = (float)rgb[0];
				}

				if (rgb.Length > 1)
				{
					g = (float)rgb[1];
				}

				if (rgb.Length > 2)
				{
					b = (float)rgb[2];
				}

				if (rgb.Length > 3)
				{
					A = (float)rgb[3];
				}
			}

			appendOpacity(exec, A, true);

			exec.Append(" ").Append(round(r)).Append(" ").Append(round(g)).Append(" ").Append(round(b)).Append(" RG ");
		}

		/*	gradient code	*/

		private void setFillColorOnce_Radial(StringBuilder exec, IbexRadialGradientBrush brush, SvgRect rect)
		{
			// Only the exact string "userSpaceOnUse" selects user-space coordinates. Any other
			// value, including null, is treated as fractions of the bounding box.
			if ("userSpaceOnUse" == brush.getGradientUnits())
			{
				setFillColorOnce_Radial_userSpaceOnUse(exec, brush, rect);
			}
			else
			{
				setFillColorOnce_Radial_objectBoundingBox(exec, brush, rect);
			}
		}

		/// <summary>
		/// Moves both axis endpoints through the gradient transform in place. Without a
		/// gradientTransform the coordinates stay as they are.
		/// </summary>
		private void applyGradientTransform(IbexLinearGradientBrush brush, AxialCoordinates coords)
		{
			if (brush.gradientTransform != null)
			{
				SvgMatrix matrix = brush.gradientTransform.getMatrix();

				SvgPoint p = new SvgPoint(coords.x1, coords.y1);
				matrix.transformPoint(p);
				coords.x1 = p.x;
				coords.y1 = p.y;

				p = new SvgPoint(coords.x2, coords.y2);
				matrix.transformPoint(p);
				coords.x2 = p.x;
				coords.y2 = p.y;
			}
		}

		/// <summary>
		/// Transforms the focal point and the centre. The radius is left untouched.
		/// </summary>
		private void applyGradientTransform(IbexRadialGradientBrush brush, RadialCoordinates coords)
		{
			if (brush.gradientTransform != null)
			{
				SvgMatrix matrix = brush.gradientTransform.getMatrix();

				SvgPoint p = new SvgPoint(coords.fx, coords.fy);
				matrix.transformPoint(p);
				coords.fx = p.x;
				coords.fy = p.y;

				p = new SvgPoint(coords.cx, coords.cy);
				matrix.transformPoint(p);
				coords.cx = p.x;
				coords.cy = p.y;
			}
		}

		/// <summary>
		/// Radial gradient in user units: the brush's focus, centre and radius are used as given.
		/// Stop colours are all kept, but offsets skip the first and last positions. For example,
		/// positions [0, 0.3, 0.7, 1] give offsets [0.3, 0.7].
		/// </summary>
		private void setFillColorOnce_Radial_userSpaceOnUse(StringBuilder exec, IbexRadialGradientBrush brush, SvgRect rect)
		{
			Catalog cat = _info.rc.getCatalog();

			if (cat == null)
				return;

			SvgColorBlend blend = brush.getColorBlend();

			if (blend == null || ExtendedList<Object>.empty(blend.colors))
				return;

			RadialCoordinates coords = new RadialCoordinates();

			coords.fx = brush.fx;
			coords.fy = brush.fy;
			coords.cx = brush.cx;
			coords.cy = brush.cy;
			coords.cr = brush.r;

			ExtendedList<float> offsets = new ExtendedList<float>();

			ExtendedList<Object> colors = new ExtendedList<Object>();

			for (int i = 0; i < blend.colors.size(); i++)
			{
				FOColour colour = (FOColour)blend.colors.getAt(i);

				colors.push_back(colour);

				if (i > 0 && i < (blend.positions.size() - 1))
				{
					offsets.push_back(blend.positions.getAt(i));
				}
			}

			applyGradientTransform(brush, coords);

			int gs_num = 0;

			// Gradient opacity is passed as a graphics state number for the pattern to use. It is
			// not written as a "gs" operator here.
			if (brush.opacity != 1.0f)
			{
				gs_num = createOpacityExtGState(brush.opacity);
			}

			ComplexPattern pattern = cat.createNewRadialGradient(_info.resource_usage, colors, offsets, coords, blend.positions, gs_num);

			// Giving the pattern the current cumulative transform lines it up with the shape's
			// space, because pattern space is otherwise tied to the page's default space.
			pattern.setCumulativeTransformFromSVGBase(_tstack.peek());

			//
			//	record that this object is used by the document catalog
			//
			addPattern(pattern);


			// The text after "%" is a PDF comment that runs to the end of the line. The trailing
			// newline ends it before the next operator.
			exec.Append(" /Pattern cs % select non-stroking color space\n");
			exec.Append(" /" + pattern.getNamedPDFObjectName() + " scn % select non-stroking color space\n");
		}

		/// <summary>
		/// Radial gradient in bounding-box units: fractions are mapped into the path's box. For
		/// example, x 10, width 40 and fx 0.5 give 30. The radius is scaled by the width only, so r
		/// 0.5 with width 40 gives 20.
		/// </summary>
		private void setFillColorOnce_Radial_objectBoundingBox(StringBuilder exec, IbexRadialGradientBrush brush, SvgRect rect)
		{
			SvgColorBlend blend = brush.getColorBlend();

			if (blend == null || ExtendedList<Object>.empty(blend.colors))
				return;

			RadialCoordinates coords = new RadialCoordinates();
			ExtendedList<float> offsets = new ExtendedList<float>();
			ExtendedList<Object> colors = new ExtendedList<Object>();

			for (int i = 0; i < blend.colors.size(); i++)
			{
				FOColour colour = (FOColour)blend.colors.getAt(i);

				colors.push_back(colour);

				if (i > 0 && i < (blend.positions.size() - 1))
				{
					offsets.push_back(blend.positions.getAt(i));
				}
			}

			coords.fx = rect.getX() + rect.getWidth() * brush.fx;
			coords.fy = rect.getY() + rect.getHeight() * brush.fy;
			coords.cx = rect.getX() + rect.getWidth() * brush.cx;
			coords.cy = rect.getY() + rect.getHeight() * brush.cy;
			coords.cr = rect.getWidth() * brush.r;

			Catalog cat = _info.rc.getCatalog();

			if (cat == null)
				return;

			applyGradientTransform(brush, coords);

			int gs_num = 0;

			if (brush.opacity != 1.0f)
			{
				gs_num = createOpacityExtGState(brush.opacity);
			}

			ComplexPattern pattern = cat.createNewRadialGradient(_info.resource_usage, colors, offsets, coords, blend.positions, gs_num);

			pattern.setCumulativeTransformFromSVGBase(_tstack.peek());

			addPattern(pattern);

			exec.Append(" /Pattern cs % select non-stroking color space\n");
			exec.Append(" /" + pattern.getNamedPDFObjectName() + " scn % select non-stroking color space\n");
		}

		private void setFillColorOnce_Linear(StringBuilder exec, IbexLinearGradientBrush brush, SvgRect rect)
		{
			if ("userSpaceOnUse" == brush.getGradientUnits())
			{
				setFillColorOnce_Linear_userSpaceOnUse(exec, brush, rect);
			}
			else
			{
				setFillColorOnce_Linear_objectBoundingBox(exec, brush, rect);
			}
		}

		/// <summary>
		/// Linear gradient in user units: the brush's endpoints are used directly, then the
		/// gradient transform is applied.
		/// </summary>
		private void setFillColorOnce_Linear_userSpaceOnUse(StringBuilder exec, IbexLinearGradientBrush brush, SvgRect rect)
		{
			SvgColorBlend blend = brush.getColorBlend();

			if (blend == null || ExtendedList<Object>.empty(blend.colors))
				return;

			AxialCoordinates coords = new AxialCoordinates(brush);

			ExtendedList<float> offsets = new ExtendedList<float>();
			ExtendedList<Object> colors = new ExtendedList<Object>();

			for (int i = 0; i < blend.colors.size(); i++)
			{
				FOColour colour = (FOColour)blend.colors.getAt(i);

				colors.push_back(colour);

				if (i > 0 && i < (blend.positions.size() - 1))
				{
					offsets.push_back(blend.positions.getAt(i));
				}
			}

			Catalog cat = _info.rc.getCatalog();

			if (cat == null)
				return;

			coords.x1 = brush.x1;
			coords.x2 = brush.x2;
			coords.y1 = brush.y1;
			coords.y2 = brush.y2;

			applyGradientTransform(brush, coords);

			int gs_num = 0;

			if (brush.opacity != 1.0f)
			{
				gs_num = createOpacityExtGState(brush.opacity);
			}

			ComplexPattern pattern = cat.createNewLinearGradient(_info.resource_usage, colors, offsets, coords, blend.positions, gs_num);

			pattern.setCumulativeTransformFromSVGBase(_tstack.peek());

			addPattern(pattern);

			exec.Append(" /Pattern cs % select non-stroking color space\n");
			exec.Append(" /" + pattern.getNamedPDFObjectName() + " scn % select non-stroking color space\n");
		}

		/// <summary>
		/// Linear gradient in bounding-box units. For example, a box at x 10 with width 40 maps x1
		/// 0 to 10 and x2 1 to 50. The transform is applied after that mapping.
		/// </summary>
		private void setFillColorOnce_Linear_objectBoundingBox(StringBuilder exec, IbexLinearGradientBrush brush, SvgRect rect)
		{
			SvgColorBlend blend = brush.getColorBlend();

			if (blend == null || ExtendedList<Object>.empty(blend.colors))
				return;

			AxialCoordinates coords = new AxialCoordinates(brush);

			ExtendedList<float> offsets = new ExtendedList<float>();
			ExtendedList<Object> colors = new ExtendedList<Object>();

			for (int i = 0; i < blend.colors.size(); i++)
			{
				FOColour colour = (FOColour)blend.colors.getAt(i);

				colors.push_back(colour);

				if (i > 0 && i < (blend.positions.size() - 1))
				{
					offsets.push_back(blend.positions.getAt(i));
				}
			}

			Catalog cat = _info.rc.getCatalog();

			if (cat == null)
				return;

			coords.x1 = rect.getX() + rect.getWidth() * brush.x1;
			coords.x2 = rect.getX() + rect.getWidth() * brush.x2;
			coords.y1 = rect.getY() + rect.getHeight() * brush.y1;
			coords.y2 = rect.getY() + rect.getHeight() * brush.y2;

			applyGradientTransform(brush, coords);

			int gs_num = 0;

			if (brush.opacity != 1.0f)
			{
				gs_num = createOpacityExtGState(brush.opacity);
			}

			ComplexPattern pattern = cat.createNewLinearGradient(_info.resource_usage, colors, offsets, coords, blend.positions, gs_num);

			Transform clone = new Transform(_tstack.peek());
			pattern.setCumulativeTransformFromSVGBase(clone);

			addPattern(pattern);

			exec.Append(" /Pattern cs % select non-stroking color space\n");
			exec.Append(" /" + pattern.getNamedPDFObjectName() + " scn % select non-stroking color space\n");
		}
	}
}
