namespace ibex4.formattingobjects.inline 
{ 
	internal class Edge
	{
		/**
		 * The inline which begins this span of inlines
		 */
		public InlineMarker start_marker;

		/**
		 * Has this edge been added to the view of the line
		 */
		public bool activated;

		public FOInline inline;

		public Edge(FOInline ainline, InlineMarker ism)
		{
			this.inline = ainline;
			this.start_marker = ism;
		}
	}
}
