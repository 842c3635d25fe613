using System;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Base for the properties whose value is one keyword out of a fixed list, e.g. display-align or writing-mode.
	///  Besides the keywords it takes 'inherit' and expressions such as from-parent(); any other value is
	///  reported and the property keeps the value it had (its initial value when it comes from an attribute).
	/// </summary>
	internal abstract class EnumProperty : StringProperty
	{
		private readonly string[] _values;

		public EnumProperty(RenderingContext rc, params string[] values) : base(rc)
		{
			_values = values;
		}

		/// <summary>
		/// true if the value is one of the keywords, 'inherit' or an expression.
		/// </summary>
		protected virtual bool isAllowed(string s)
		{
			if (s == null)
			{
				return false;
			}
			if ("inherit".Equals(s) || s.IndexOf("(") > -1)
			{
				return true;
			}
			return Array.IndexOf(_values, s) > -1;
		}

		public override void setSpecified(RenderingContext rc, string s)
		{
			string value = (s == null) ? null : s.Trim();
			if (isAllowed(value))
			{
				base.setSpecified(rc, value);
			}
			else
			{
				Logger.getLogger().warning("Cannot set property '" + getName() + "' to value '" + s + "'");
			}
		}
	}
}
