using ibex4.constants;

namespace ibex4.logical
{
	/// <summary>
	/// Translates the value of a border-style property (XSL-FO / CSS keyword) into the border_style
	/// used when borders are created from traits.
	/// </summary>
	internal static class Styles
	{
		/// <summary>
		/// Returns the border_style for a keyword such as "solid" or "dotted"; an empty, unknown or
		/// missing value gives border_style.none, the initial value of the property.
		/// </summary>
		public static border_style translate(string value)
		{
			if (value == null)
			{
				return border_style.none;
			}
			switch (value.Trim().ToLowerInvariant())
			{
				case "hidden":
					return border_style.hidden;
				case "dotted":
					return border_style.DOTTED;
				case "dashed":
					return border_style.DASHED;
				case "solid":
					return border_style.SOLID;
				case "double":
					return border_style.DOUBLE;
				case "groove":
					return border_style.GROOVE;
				case "ridge":
					return border_style.RIDGE;
				case "inset":
					return border_style.INSET;
				case "outset":
					return border_style.OUTSET;
				case "none":
				default:
					return border_style.none;
			}
		}
	}
}
