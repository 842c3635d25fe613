/*
 * Stores an axis-aligned rectangle as a path part and widens a shared bounding box to include it.
 */
using System;

namespace ibex4.svg.paths{
	class GPRect : GPPart {
		public float x;
		public float y;
		public float width;
		public float height;

		public GPRect(float ax, float ay, float awidth, float aheight){
			x = ax;
			y = ay;
			width = awidth;
			height = aheight;
	    }


		/// <summary>
		/// With first set, the box is reset to this rectangle; otherwise it only grows. For
		/// example, box (0,0)-(5,5) plus rectangle (3,3,4,4) becomes (0,0)-(7,7).
		/// </summary>
		public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first){
			if(first){
			  top_left.x = x;
			  top_left.y = y;
			  bottom_right.x = x + width;
			  bottom_right.y = y + height;
			}else{
			  top_left.x = Math.Min(top_left.x, x);
			  top_left.y = Math.Min(top_left.y, y);
			  
			  bottom_right.x = Math.Max(bottom_right.x, x + width);
			  bottom_right.y = Math.Max(bottom_right.y, y + height);
			}
		}
	}
}
