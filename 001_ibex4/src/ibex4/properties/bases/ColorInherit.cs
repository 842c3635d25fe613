/*
 * Implements a colour-valued string property. setSpecified stores the text and builds the FOColour
 * at once; null, empty and "transparent" all give transparent. A subclass can forbid transparent,
 * in which case a warning is logged and the earlier colour is kept. getColor parses when required
 * and builds the colour lazily from the specified text. It falls back to white when parsing fails
 * and rewrites "inherit" to transparent.
 */
using System;

using ibex4.collections;
using ibex4.color;
using ibex4.config;
using ibex4.constants;
using ibex4.destinations;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logging;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.creators;

namespace ibex4.properties.bases
{
    abstract class ColorInherit : StringProperty
    {
		public static new string TRANSPARENT = "transparent";
		protected FOColour _color;

		public ColorInherit(RenderingContext rc) : base(rc)
		{
            _type = ePropertyType.color;
		}

		protected virtual bool getAllowTransparent()
		{
            return true;
		}

		public override void setSpecified(RenderingContext rc, string s)
		{
			setSpecifiedInBaseOnly(s);
			if ((s==null) || (s.Length == 0))
			{
				_color = ColorFactory.make(TRANSPARENT);
				return;
			}
			if (s.Equals(TRANSPARENT))
			{
				// If transparent is disallowed, _color is left at whatever it held before the
				// call.
				if (getAllowTransparent())
				{
					_color = ColorFactory.make(TRANSPARENT);
					return;
				}
				Logger.getLogger().warning("The attribute "+getName() + " cannot be 'transparent', is specified as <color> | inherit ");
				return;
			}
						
			_color = ColorFactory.make(s);
		}

		/* These cannot be inherited */
		public virtual void setColor(FOColour color)
		{
			_type = ePropertyType.color;
			_color  = color;
		}

		public override FOColour getColor(ObjectWithAttributes container)
		{
			parseIfRequired(container);
			string s = getSpecifiedWithUnits();
            switch( _type )
            {
                case ePropertyType.color:
                    break;
                default:
				    // A property whose type is not colour returns a new transparent colour and
				    // leaves _color untouched.
				    warnBadCall("getColor");
				    return ColorFactory.make(TRANSPARENT);
            }
			if (_color==null)
			{
				_color = ColorFactory.make(s);
			}
			if (_color==null)
			{
				Logger.getLogger().warning("Cannot make a color from value '" + s + "'");
				_color = ColorFactory.make("white");
			}
			// The cached object is changed in place, so later calls also return transparent.
			if (_color != null && _color.value == "inherit")
			{
				_color.value = TRANSPARENT;
			}
			return _color;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, UA2.DefaultForegroundColor);
		}

		public override void set(ePropertyType type, string specified)
		{
			// The colour is always rebuilt from the new text, whatever type is passed.
			base.set(type, specified);
			_color = ColorFactory.make(specified);
		}
    }

}
