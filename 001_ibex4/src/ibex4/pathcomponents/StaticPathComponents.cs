namespace ibex4.pathcomponents
{
	/// <summary>
	/// The shared instances of the path components that carry no state of their own
	/// (their parameters, where they have any, are read from the PointPath), so that
	/// a PointPath can push the same object for every occurrence.
	/// </summary>
	internal static class StaticPathComponents
	{
		public static readonly PathComponent CLIP = new Clip();
		public static readonly PathComponent CLIP_NO_END = new ClipNoEnd();
		public static readonly PathComponent CLOSESUBPATH = new CloseSubPath();
		public static readonly PathComponent DASHED = new Dashed();
		public static readonly PathComponent DOTTED = new Dotted();
		public static readonly PathComponent FILL = new Fill();
		public static readonly PathComponent FILLUSINGEVENODDRULE = new FillUsingEvenOddRule();
		public static readonly PathComponent LINE_TO = new LineTo();
		public static readonly PathComponent MOVE_TO = new MoveTo();
		public static readonly PathComponent NOPUSH = new NoPush();
		public static readonly PathComponent PUSH = new Push();
		public static readonly PathComponent SET_WIDTH = new SetWidth();
		public static readonly PathComponent STROKE = new Stroke();
	}
}
