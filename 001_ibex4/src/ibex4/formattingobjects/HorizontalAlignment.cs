using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Resolves a text-align (or text-align-last) token into a horizontal alignment: "start" and
	/// "end" follow the writing direction of the node's block, "inside" and "outside" follow the
	/// side of the page the binding is on, and any other string is a character to align on.
	/// </summary>
	internal static class HorizontalAlignment
	{
		public static eHorizontal translate(RenderingContext rc, ObjectWithAttributes node, string align)
		{
			if (align == null)
			{
				return eHorizontal.none;
			}
			string token = align.Trim();
			if (token.Length == 0)
			{
				return eHorizontal.none;
			}

			switch (token)
			{
				case "left":
					return eHorizontal.left;
				case "right":
					return eHorizontal.right;
				case "center":
				case "centre":
					return eHorizontal.center;
				case "justify":
					return eHorizontal.justified;
				case "start":
					return getRightToLeft(node) ? eHorizontal.right : eHorizontal.left;
				case "end":
					return getRightToLeft(node) ? eHorizontal.left : eHorizontal.right;
				case "inside":
					return getIsRightHandPage(rc) ? eHorizontal.left : eHorizontal.right;
				case "outside":
					return getIsRightHandPage(rc) ? eHorizontal.right : eHorizontal.left;
				case "inherit":
				case "relative":
					return eHorizontal.none;
			}

			// text-align="." and the like: align on a character
			return eHorizontal.string_align;
		}

		private static bool getRightToLeft(ObjectWithAttributes node)
		{
			if (node == null)
			{
				return false;
			}
			BlockLevelNode bln = node.getContainingBlockLevelNode();
			if (bln != null)
			{
				return bln.traits_rtl;
			}
			return node.traits_rtl;
		}

		/// <summary>
		/// Odd page numbers are right-hand pages, bound on their left edge.
		/// </summary>
		private static bool getIsRightHandPage(RenderingContext rc)
		{
			LogicalPage page = (rc == null) ? null : rc.getLogicalPage();
			if (page == null)
			{
				return true;
			}
			return (page.getPageNumberLogical() % 2) != 0;
		}
	}
}
