/*
 * Region name strings (body, before, after, start, end, extensions and the float and footnote
 * separators) kept as static fields, so other code compares against one shared value instead of
 * repeating the literal.
 */
namespace ibex4.constants{
	/// <summary>
	/// a shared vocabulary
	/// </summary>
	internal abstract class RegionNames {
		
		/// <summary>
		/// The class is abstract and its constructor is protected, so it is never instantiated
		/// here; the static fields need no instance.
		/// </summary>
		protected RegionNames() {}
	
		public readonly static string XSL_REGION_BODY = "xsl-region-body";
		public readonly static string XSL_REGION_BEFORE  = "xsl-region-before";
		public readonly static string XSL_REGION_AFTER = "xsl-region-after";
		public readonly static string XSL_REGION_START = "xsl-region-start";
		public readonly static string XSL_REGION_END = "xsl-region-end";
		public readonly static string XSL_BEFORE_FLOAT_SEPARATOR = "xsl-before-float-separator";
		public readonly static string XSL_FOOTNOTE_SEPARATOR = "xsl-footnote-separator";
		public readonly static string XSL_REGION_EXTENSION_START = "xsl-region-extension-start";
		public readonly static string XSL_REGION_EXTENSION_END = "xsl-region-extension-end";

	}
}
