/*
 * Mutable integer point: the copy constructor copies both coordinates, and offset shifts them in
 * place by the given deltas.
 */
namespace ibex4.logical
{
	internal class XY
	{
		public int ax;
		public int ay;

		public XY()
		{
		}

		public XY(XY rhs) 
		{
			this.ax = rhs.ax;
			this.ay = rhs.ay;
		}

		public XY(int argx
			, int argy)
		{
			this.ax = argx;
			this.ay = argy;
		}

		public void offset(int dx
			, int dy)
		{
			this.ax = this.ax + dx;
			this.ay = this.ay + dy;
		}
	}
}
