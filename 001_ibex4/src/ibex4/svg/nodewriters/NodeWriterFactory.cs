/*
 * Chooses a writer for each SVG node type and drives the writing of a list of children. getWriter
 * tests the node against each node class in turn. It returns a new writer for drawable types, or
 * null for types that produce no output here, such as metadata, defs, style, script, clip paths,
 * masks, gradients, unsupported and unknown nodes. write walks the children in order and hands
 * each one to its writer with the same renderer, z-index and pass flag.
 */
using System;
using ibex4.svg.nodes;

namespace ibex4.svg.nodewriters
{
    abstract class NodeWriterFactory
    {
        /// <summary>
        /// The tests run in order and the first match wins, so a node class derived from another
        /// listed class must be tested earlier to get its own writer. Each call returns a new
        /// instance.
        /// </summary>
        public static NodeWriter getWriter(Node node)
        {
            if (node is SvgNode)
            {
                return new SvgNodeWriter();
            }
            else if (node is RectNode)
            {
                return new RectNodeWriter();
            }
            else if (node is GNode)
            {
                return new GNodeWriter();
            }
            else if (node is ANode)
            {
                return new ANodeWriter();
            }
            else if (node is CircleNode)
            {
                return new CircleNodeWriter();
            }
            else if (node is EllipseNode)
            {
                return new EllipseNodeWriter();
            }
            else if (node is TitleNode)
            {
                return new TitleNodeWriter();
            }
            else if (node is DescNode)
            {
                return new DescNodeWriter();
            }
            else if (node is PolygonNode)
            {
                return new PolygonNodeWriter();
            }
            else if (node is TextNode)
            {
                return new TextNodeWriter();
            }
            else if (node is PolylineNode)
            {
                return new PolylineNodeWriter();
            }
            else if (node is LineNode)
            {
                return new LineNodeWriter();
            }
            else if (node is PathNode)
            {
                return new PathNodeWriter();
            }
            else if (node is MetadataNode)
            {
                return null;
            }
            else if (node is DefsNode)
            {
                return null;
            }
            else if (node is ImageNode)
            {
                return new ImageNodeWriter();
            }
            else if (node is NullNode)
            {
                return null;
            }
            else if (node is StyleNode)
            {
                return null;
            }
            else if (node is ScriptNode)
            {
                return null;
            }
            else if (node is ClipPathNode)
            {
                return null;
            }
            else if (node is MarkerNode)
            {
                return new MarkerNodeWriter();
            }
            else if (node is UseNode)
            {
                return new UseNodeWriter();
            }
            else if (node is MaskNode)
            {
                return null;
            }
            else if (node is TSpanNode)
            {
                return new TSpanNodeWriter();
            }
            else if (node is UnsupportedNode)
            {
                return null;
            }
            else if (node is LinearGradientNode || node is RadialGradientNode)
            {
                return null;
            }
            else
            {
                // Any node type not listed falls through to null and is therefore skipped by
                // write.
                return null;
            }
        }

        public static void write(SvgRenderer rend, ibex4.formattingobjects.ExtendedList<Object> children, int z_index, bool first_pass)
        {
            if (ibex4.formattingobjects.ExtendedList<Object>.empty(children))
            {
                return;
            }
            // The foreach casts each element to Node, so an element of another type raises an
            // InvalidCastException. Children with a null writer are passed over without error.
            foreach (Node c in children)
            {
                NodeWriter w = getWriter(c);
                if (w != null)
                {
                    w.write(rend, c, z_index, first_pass);
                }
            }
        }
    }
}
