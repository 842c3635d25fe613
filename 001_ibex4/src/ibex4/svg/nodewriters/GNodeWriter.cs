using ibex4.svg.nodes;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Writes a g element: its transform and clip path around its children.
	/// </summary>
	internal class GNodeWriter : NodeWriter
	{
		public GNodeWriter() : base() { }

		public override void write(SvgRenderer r, Node node, int z_index, bool first_pass)
		{
			if ("none".Equals(node.getString("display", "inline")))
			{
				return;
			}
			int pushed = 0;
			if (node.getSupportsTransform())
			{
				pushed += r.pushTransform(node);
			}
			pushed += clip(r, node);

			write_children(r, node, z_index, first_pass);

			while (pushed > 0)
			{
				r.popTransform(node);
				pushed--;
			}
		}
	}
}
