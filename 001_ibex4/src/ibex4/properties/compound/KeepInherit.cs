using System;
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;
using ibex4.exceptions;
using ibex4.formattingobjects;

namespace ibex4.properties.compound
{
	/// <summary>
	///  "keep" is a compound property made of within-line,
	///  within-column and within-page. Setting it sets each of them;
	///  the individual props decide for themselves whether they accept the value.
	/// </summary>
	internal abstract class KeepInherit : StringProperty {

		private KeepWithinLineProperty _withinLine;
		private KeepWithinColumnProperty _withinColumn;
		private KeepWithinPageProperty _withinPage;
    
		/// <summary>
		/// The three sub-properties are created here and held for this object's lifetime. get(id)
		/// and the getters always return these same instances.
		/// </summary>
		public KeepInherit(RenderingContext rc) : base(rc) {
			_withinLine= new KeepWithinLineProperty(rc);
			_withinColumn= new KeepWithinColumnProperty(rc);
			_withinPage= new KeepWithinPageProperty(rc);
			_type= ePropertyType.keep;

			// make internal sub props inherit this one's value 
			// for initial setting as they will never inherit
			// from their parent object.
			_withinLine.initialise(rc);
			_withinColumn.initialise(rc);
			_withinPage.initialise(rc);
		}

		/// <summary>
		/// Only three ids are accepted; any other id throws IbexException rather than returning
		/// null.
		/// </summary>
		public override Property get(short id) {
			switch(id) {
				case 282:
					return _withinColumn;
				case 284:
					return _withinLine;
				case 283:
					return _withinPage;
				default:
					throw new IbexException("No such attribute '"+id+"'");
			}
		}

		/// <summary>
		/// Try to set it on anything that 'keep' works for.
		/// the individual props decide for themselves.
		/// </summary>
		/// <param name="s"></param>
		public override void setSpecified(RenderingContext rc, String s) {
			// The same string goes to all three sub-properties. Each one decides whether it
			// accepts the value, so a value may end up set on some parts and not others.
			_withinLine.setSpecified(rc,s);
			_withinPage.setSpecified(rc,s);
			_withinColumn.setSpecified(rc,s);
		}

		/// <summary>
		/// These return the live sub-property objects, so changes made through them alter this keep
		/// property.
		/// </summary>
		public KeepWithinLineProperty getWithinLine() {
			return _withinLine;
		}
		public KeepWithinColumnProperty getWithinColumn() {
			return _withinColumn;
		}
		public KeepWithinPageProperty getWithinPage() {
			return _withinPage;
		}
	}

	/// <summary>
	///  The within-page part of the keep compound.
	/// </summary>
	internal class KeepWithinPageProperty : KeepWithinXXProperty {
		public KeepWithinPageProperty(RenderingContext rc) : base(rc) {
		}
		public static String getPropertyName() {
			return "within-page";
		}
		public override String getName() {
			return getPropertyName();
		}

	}

	/// <summary>
	/// Keep within a line.
	/// </summary>
	internal class KeepWithinLineProperty : KeepWithinXXProperty {
		public KeepWithinLineProperty(RenderingContext rc) : base(rc) {
		}
		public static String getPropertyName() {
			return "within-line";
		}
		public override String getName() {
			return getPropertyName();
		}
	}

	  
}
