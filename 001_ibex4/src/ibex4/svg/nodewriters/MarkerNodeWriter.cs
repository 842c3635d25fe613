using System;

using ibex4.svg.nodes;
using ibex4.svg.properties;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Writes markers. A marker element draws nothing where it stands; a shape that names it in marker-start or
	/// marker-end has its children drawn at its first or last vertex: moved there, turned by orient, scaled by the stroke
	/// width (markerUnits strokeWidth) and by markerWidth/markerHeight over the viewBox, its refX, refY on the vertex.
	/// </summary>
	internal class MarkerNodeWriter : NodeWriter
	{
		public MarkerNodeWriter() : base() { }

		public override void write(SvgRenderer r, Node node, int z_index, bool first_pass)
		{
			// drawn only where a shape references it
		}

		public static void writeMarkers(SvgRenderer r, Node node, IMarkerHost host, int z_index, bool first_pass)
		{
			writeMarker(r, node, host, new MarkerStartProperty(node).getUrl(), marker_position.start, z_index, first_pass);
			writeMarker(r, node, host, new MarkerEndProperty(node).getUrl(), marker_position.end, z_index, first_pass);
		}

		private static void writeMarker(SvgRenderer r, Node node, IMarkerHost host, string url, marker_position position, int z_index, bool first_pass)
		{
			if (url == null)
			{
				return;
			}
			SvgInfo info = node.getInfo();
			if (info == null || info.tree == null)
			{
				return;
			}
			MarkerNode marker = info.tree.findUsedNode(url) as MarkerNode;
			if (marker == null)
			{
				ibex4.logging.Logger.getLogger().info("cannot find marker \"" + url + "\"");
				return;
			}
			SvgPoint at = host.getMarkerPlacementPoint(r.getRC(), position);
			if (at == null)
			{
				return;
			}

			float angle = 0;
			string orient = marker.getString("orient", "0");
			if ("auto".Equals(orient) || "auto-start-reverse".Equals(orient))
			{
				angle = position == marker_position.start ? host.getOrientStartAngle() : host.getOrientEndAngle();
				if (position == marker_position.start && "auto-start-reverse".Equals(orient))
				{
					angle += 180;
				}
			}
			else
			{
				try
				{
					angle = SvgRect.parseToFloat(orient.Replace("deg", ""));
				}
				catch (FormatException)
				{
				}
			}

			float scale = 1;
			if (!"userSpaceOnUse".Equals(marker.getString("markerUnits", "strokeWidth")))
			{
				scale = node.getStrokeWidth();
			}
			float marker_width = length(marker, "markerWidth", 3);
			float marker_height = length(marker, "markerHeight", 3);
			float sx = 1;
			float sy = 1;
			SvgViewbox vb = SvgViewbox.parse(marker.getString("viewBox"));
			if (vb != null && !vb.getIsEmpty())
			{
				sx = marker_width / vb.width;
				sy = marker_height / vb.height;
			}
			float ref_x = length(marker, "refX", 0);
			float ref_y = length(marker, "refY", 0);

			string t = "translate(" + SvgRenderer.round(at.x) + "," + SvgRenderer.round(at.y) + ")"
				+ " rotate(" + SvgRenderer.round(angle) + ")"
				+ " scale(" + SvgRenderer.round(scale * sx) + "," + SvgRenderer.round(scale * sy) + ")"
				+ " translate(" + SvgRenderer.round(-ref_x) + "," + SvgRenderer.round(-ref_y) + ")";

			int pushed = r.pushTransform(SvgTransform.make(t), marker);
			NodeWriterFactory.write(r, marker.getChildren(), z_index, first_pass);
			while (pushed > 0)
			{
				r.popTransform(marker);
				pushed--;
			}
		}
	}
}
