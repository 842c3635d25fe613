/*
 * Base for SVG gradient brushes, holding the gradient units, transform, end-point coordinates and
 * opacity. Its main logic resolves xlink:href. A gradient that refers to another by '#id' copies
 * in the attributes it lacks from the referenced gradient, limited to those that belong to its own
 * kind. It takes the referenced gradient's children only when it has none of its own.
 */
using System;
using System.Collections.Generic;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.svg.nodes;
namespace ibex4.svg.brushes
{
	/// <summary>
	///  Gradient is a graphics term. See the
	///  svg specification - https://www.w3.org/TR/SVG11/pservers.html#LinearGradients
	/// </summary>
	internal abstract class IbexGradientBrush : IIbexBrush
	{
		protected string _gradient_units;

		public SvgTransform gradientTransform;

		public float x1 = 0.0f;
		public float x2 = 0.0f;
		public float y1 = 0.0f;
		public float y2 = 0.0f;
		public float opacity = 1.0f;

		/// <summary>
		/// These are the attribute names a linear gradient may take over from the gradient it
		/// references.
		/// </summary>
		private static ExtendedList<string> linearGradientAttributes = new ExtendedList<string>()
		{
			"gradientUnits", "gradientTransform", "spreadMethod", "x1", "x2", "y1", "y2"
		};

		/// <summary>
		/// These are the attribute names a radial gradient may take over from the gradient it
		/// references.
		/// </summary>
		private static ExtendedList<string> radialGradientAttributes = new ExtendedList<string>()
		{
			"cx", "cy", "fr", "fx", "fy", "gradientUnits", "gradientTransform", "r", "spreadMethod"
		};

		protected IbexGradientBrush()
		{
		}

		public string getGradientUnits()
		{
			return _gradient_units;
		}

		/// <summary>
		/// Copy the gradient attributes and the stops of the gradient referenced
		/// by xlink:href into this gradient where it does not define them itself.
		/// </summary>
		protected void addAttributesAndChildrenFromXREF_LINK(Node gradient)
		{
			if (gradient == null) return;

			ExtendedMap<string, string> attributes = gradient.getAttributes();

			if (attributes == null) return;

			string href = attributes["xlink:href"];

			if (string.IsNullOrEmpty(href)) return;

			// Only references of the form '#id' are followed: '#grad1' gives the id 'grad1', and
			// any other value leaves the gradient unchanged.
			if (!href.StartsWith("#")) return;

			string id = href.Substring(1, href.Length - 1);

			SvgInfo info = gradient.getInfo();

			Node referenced = info.tree.findGradient(id);

			// Any node that is not a LinearGradientNode is treated as radial when choosing which
			// attributes it may inherit.
			ExtendedList<string> inherited = gradient is LinearGradientNode ? linearGradientAttributes : radialGradientAttributes;

			// This method follows a single reference level; it does not follow the referenced
			// node's own xlink:href.
			if (referenced != null)
			{
				ExtendedMap<string, string> referencedAttributes = referenced.getAttributes();

				if (referencedAttributes != null)
				{
					foreach (KeyValuePair<string, string> entry in referencedAttributes)
					{
						string key = entry.Key;

						if (inherited.contains(key))
						{
							// An attribute the gradient already sets wins over the referenced
							// value, so only missing keys are added.
							if (attributes != null && !attributes.ContainsKey(key))
							{
								string value = entry.Value;
								attributes.Add(key, value);
							}
						}
					}
				}

				// Children are taken over only when this gradient has none, so its own stops are
				// never mixed with the referenced ones.
				if (gradient.getChildren().Count == 0)
				{
					foreach (Node child in referenced.getChildren())
					{
						gradient.addChild(child);
					}
				}
			}
		}
	}
}
