using System;
using System.Collections.Generic;

using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.svg.properties;

namespace ibex4.svg.nodes
{
	/// <summary>
	/// An element of an SVG document: its attributes (presentation attributes and the declarations of style sheets and
	/// style attributes merged in by SvgTree.applyStyles), its parent and children, and the properties read from them,
	/// inherited properties looked up through the ancestors.
	/// </summary>
	internal abstract class Node
	{
		protected ExtendedMap<string, string> _attributes = new ExtendedMap<string, string>();
		protected ExtendedList<object> _children = new ExtendedList<object>();
		private Node _parent;
		private SvgInfo _info;

		/// <summary>
		/// the element name, e.g. "rect"
		/// </summary>
		public abstract string getTypeName();

		public virtual bool getSupportsTransform()
		{
			return false;
		}

		public virtual bool getSupportsChildren()
		{
			return true;
		}

		/// <summary>
		/// called when the end tag of the element has been read
		/// </summary>
		public virtual void finialise()
		{
		}

		/// <summary>
		/// true where the text of the element or a descendant needs bidi reordering or Arabic shaping
		/// </summary>
		public virtual bool NeedCharacterShaping()
		{
			foreach (Node child in _children)
			{
				if (child.NeedCharacterShaping())
				{
					return true;
				}
			}
			return false;
		}

		//--------------------------------------------------------------------------------
		// tree

		public void setAttributesAndInfo(SvgInfo info, ExtendedMap<string, string> attributes)
		{
			_info = info;
			_attributes = new ExtendedMap<string, string>();
			if (attributes != null)
			{
				foreach (KeyValuePair<string, string> kv in attributes)
				{
					_attributes[kv.Key] = kv.Value;
				}
				// SVG 2 writes href without the xlink prefix
				if (_attributes.ContainsKey("href") && !_attributes.ContainsKey("xlink:href"))
				{
					_attributes["xlink:href"] = _attributes["href"];
				}
			}
		}

		public SvgInfo getInfo()
		{
			if (_info == null && _parent != null)
			{
				return _parent.getInfo();
			}
			return _info;
		}

		public void setParent(Node parent)
		{
			_parent = parent;
		}

		public Node getParentNode()
		{
			return _parent;
		}

		/// <summary>
		/// Adds a child; the child's inherited properties are looked up through this node from now on.
		/// </summary>
		public void addChild(Node child)
		{
			if (child == null)
			{
				return;
			}
			child.setParent(this);
			_children.Add(child);
		}

		public ExtendedList<object> getChildren()
		{
			return _children;
		}

		//--------------------------------------------------------------------------------
		// attributes

		public ExtendedMap<string, string> getAttributes()
		{
			return _attributes;
		}

		public void setAttribute(string name, string value)
		{
			if (_attributes == null)
			{
				_attributes = new ExtendedMap<string, string>();
			}
			_attributes[name] = value;
		}

		public bool getHas(string name)
		{
			return _attributes != null && _attributes.ContainsKey(name);
		}

		public string getString(string name)
		{
			return getString(name, null);
		}

		public string getString(string name, string default_value)
		{
			if (_attributes != null && _attributes.ContainsKey(name) && _attributes[name] != null)
			{
				string v = _attributes[name].Trim();
				if (!"inherit".Equals(v))
				{
					return v;
				}
				if (_parent != null)
				{
					return _parent.getStringInherited(name, default_value);
				}
			}
			return default_value;
		}

		/// <summary>
		/// The attribute of this element, or else of the nearest ancestor that has it, or else the default.
		/// </summary>
		public string getStringInherited(string name, string default_value)
		{
			for (Node n = this; n != null; n = n._parent)
			{
				if (n._attributes != null && n._attributes.ContainsKey(name) && n._attributes[name] != null)
				{
					string v = n._attributes[name].Trim();
					if (!"inherit".Equals(v))
					{
						return v;
					}
				}
			}
			return default_value;
		}

		/// <summary>
		/// A length attribute in user units (px, pt, cm, ... converted); default where absent or not a number.
		/// </summary>
		protected float getLength(string name, float default_value)
		{
			if (!getHas(name))
			{
				return default_value;
			}
			return new NumericProperty(name, this, default_value).getFloat();
		}

		/// <summary>
		/// A number that may be given as a percentage, as a fraction ("50%" is 0.5), e.g. gradient coordinates and stop offsets.
		/// </summary>
		protected float getFraction(string name, float default_value)
		{
			string s = getString(name, null);
			if (s == null || s.Length == 0)
			{
				return default_value;
			}
			try
			{
				if (s.EndsWith("%"))
				{
					return SvgRect.parseToFloat(s.Substring(0, s.Length - 1)) / 100f;
				}
				return getLength(name, default_value);
			}
			catch (FormatException)
			{
				return default_value;
			}
		}

		//--------------------------------------------------------------------------------
		// geometry

		public float getX()
		{
			return getLength("x", 0);
		}

		public float getY()
		{
			return getLength("y", 0);
		}

		public bool getHasX()
		{
			return getHas("x");
		}

		public bool getHasY()
		{
			return getHas("y");
		}

		public float getDX()
		{
			return getLength("dx", 0);
		}

		public float getDY()
		{
			return getLength("dy", 0);
		}

		public bool getHasDX()
		{
			return getHas("dx");
		}

		public bool getHasDY()
		{
			return getHas("dy");
		}

		public float getWidth()
		{
			return getLength("width", 0);
		}

		public float getHeight()
		{
			return getLength("height", 0);
		}

		/// <summary>
		/// rx of a rect: where only one of rx and ry is given it stands for both, and neither exceeds half the side (SVG 1.1 9.2).
		/// </summary>
		public float getRX()
		{
			float rx = getHas("rx") ? getLength("rx", 0) : getLength("ry", 0);
			return Math.Max(0, Math.Min(rx, getWidth() / 2));
		}

		public float getRY()
		{
			float ry = getHas("ry") ? getLength("ry", 0) : getLength("rx", 0);
			return Math.Max(0, Math.Min(ry, getHeight() / 2));
		}

		public float getX1()
		{
			return getFraction("x1", 0);
		}

		public float getY1()
		{
			return getFraction("y1", 0);
		}

		public float getX2()
		{
			return getFraction("x2", 1);
		}

		public float getY2()
		{
			return getFraction("y2", 0);
		}

		/// <summary>
		/// the angle in degrees of the line from a to b
		/// </summary>
		public float getAngleFrom2Points(SvgPoint a, SvgPoint b)
		{
			return (float)Math2.toDegrees(Math.Atan2(b.y - a.y, b.x - a.x));
		}

		public int getZIndex()
		{
			if (!getHas("z-index"))
			{
				return 0;
			}
			return new ZIndexProperty(this).getInt();
		}

		public bool getHasTransform()
		{
			return getHas("transform");
		}

		public TransformProperty getTransformProperty()
		{
			return new TransformProperty(this);
		}

		public GradientTransformProperty getGradientTransformProperty()
		{
			return new GradientTransformProperty(this);
		}

		public PreserveAspectRatioProperty getPreserveAspectRatioProperty()
		{
			return new PreserveAspectRatioProperty(this);
		}

		//--------------------------------------------------------------------------------
		// painting

		public NumericProperty getOpacity()
		{
			NumericProperty p = new NumericProperty(Svg.Opacity, this, 1);
			p.clamp(0, 1);
			return p;
		}

		public NumericProperty getFillOpacity()
		{
			NumericProperty p = new FillOpacityProperty(this);
			p.clamp(0, 1);
			return p;
		}

		public NumericProperty getStrokeOpacity()
		{
			NumericProperty p = new StrokeOpacityProperty(this);
			p.clamp(0, 1);
			return p;
		}

		public float getStrokeWidth()
		{
			return new StrokeWidthProperty(this).getFloat();
		}

		public StrokeDashArrayProperty getStrokeDashArrayProperty()
		{
			return new StrokeDashArrayProperty(this);
		}

		public StrokeLineCapProperty getStrokeLineCapProperty()
		{
			return new StrokeLineCapProperty(this);
		}

		public StrokeLineJoinProperty getStrokeLineJoinProperty()
		{
			return new StrokeLineJoinProperty(this);
		}

		public float getStrokeMiterLimitProperty()
		{
			return new StrokeMiterLimitProperty(this).getFloat();
		}

		//--------------------------------------------------------------------------------
		// text

		public FontFamilyProperty getFontFamily()
		{
			return new FontFamilyProperty(this);
		}

		public FontStyleProperty getFontStyle()
		{
			return new FontStyleProperty(this);
		}

		public FontWeightProperty getFontWeight()
		{
			return new FontWeightProperty(this);
		}

		public FontSizeProperty getFontSizeProperty()
		{
			return new FontSizeProperty(this);
		}

		public DirectionProperty getDirectionProperty()
		{
			return new DirectionProperty(this);
		}

		public WritingModeProperty getWritingModeProperty()
		{
			return new WritingModeProperty(this);
		}

		public NumericProperty getTextLength()
		{
			if (!getHas("textLength"))
			{
				return null;
			}
			return new NumericProperty("textLength", this, 0);
		}
	}
}
