/*
 * Prefix function "inherited-property-value" for a named property. It pops the name, strips
 * quotes, and walks up from the container, skipping line objects, to the nearest object that
 * specifies the property. The value is read from that object's parent, or from the container's
 * parent if no object specifies it. Color properties come back as a COLOR string token and
 * everything else as an MPS number. Failures log a warning and fall back to 12.0 MPS, or to
 * "black" when the property being parsed is a color and no parent exists.
 */
using constants=ibex4.constants;
using logging=ibex4.logging;
using formattingobjects=ibex4.formattingobjects;
using logical=ibex4.logical;
using properties=ibex4.properties;
using utils2=ibex4.utils.helpers;
using Logger = ibex4.logging.Logger;
using System;

namespace ibex4.parser2
{
	class Function_InheritedPropertyValue_OneArg : Operator
	{
		public Function_InheritedPropertyValue_OneArg() : base(eTokenType.FN, eOperatorClassification.prefix, 21, "inherited-property-value")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			// The argument must already be on the stack, and an empty stack throws.
			if (operands.size() < 1)
			{
				throw new System.Exception("not enough operands for inherited-property-value(NCName)");
			}
			Token param = operands.pop();
			Token result = null;
			if (param.chars == null)
			{
				Logger.getLogger().warning("cannot parse inherited property name '" + param.chars + "' - parent property name is null");
				result = new Token(eTokenType.NUMBER, constants.eUnits.MPS, "", (float)12.0);
			}
			else
			{
				// One leading quote and one trailing quote are removed independently, so 'color'
				// becomes color.
				if (param.chars.StartsWith("\'") || param.chars.StartsWith("\"") )
				{
					param.chars = param.chars.Substring(1, param.chars.Length-1);
				}
				if (param.chars.EndsWith("\'") || param.chars.EndsWith("\"") )
				{
					param.chars =param.chars.Substring(0, param.chars.Length-1);
				}
				short inherited_property_id = utils2.IntHelper.shortFromObject(constants.Ids.nameToId[param.chars]);
				if (inherited_property_id == 0)
				{
					Logger.getLogger().warning("cannot parse inherited property name '" + param.value + "'");
					result = new Token(eTokenType.NUMBER, constants.eUnits.MPS, "", (float)12.0);
				}
				else
				{
					logical.ObjectWithAttributes container = parser.getContainer();
					if (container == null)
					{
						Logger.getLogger().warning("cannot parse inherited property name '" + param.chars + "' - container is null");
						result = new Token(eTokenType.NUMBER, constants.eUnits.MPS, "", (float)12.0);
					}
					else
					{
						// The loop ends at the first non-line object, the container or one of its
						// ancestors, that has the property set, or at null when the chain runs
						// out.
						logical.ObjectWithAttributes oly = container;
						while (oly != null)
						{
							if (oly is ibex4.formattingobjects.FOLine)
							{
								oly = oly.getParent();
								continue;
							}
							if (oly.GetHasProperty(inherited_property_id))
							{
								break;
							}
							else
							{
								oly = oly.getParent();
							}
						}
						// Example: for a line inside block B, where B sets the property, the value
						// comes from B's parent. With no match anywhere, the container's parent is
						// used.
						logical.ObjectWithAttributes parent = container.getParent();
						if (oly != null)
						{
							parent = oly.getParent();
						}
						if (parent == null)
						{
							Logger.getLogger().warning("cannot parse inherited property name '" + param.chars + "' - parent is null");
							properties.Property p_cur = parser.getPropertyBeingParsed();
							// The fallback follows the property being parsed: a ColorInherit
							// property gets the string "black", and anything else gets 12.0 MPS.
							if (p_cur != null && p_cur is properties.bases.ColorInherit )
							{
								result = new Token(eTokenType.STRING, constants.eUnits.COLOR, "black");
							}
							else
							{
								result = new Token(eTokenType.NUMBER, constants.eUnits.MPS, "", (float)12.0);
							}
						}
						else
						{
							properties.Property p = parent.get(inherited_property_id);
							// Color values are passed on as their specified text and are not
							// converted to MPS.
							if ( p is properties.bases.ColorInherit  )
							{
								String st = p.getSpecifiedWithUnits();
								result = new Token(eTokenType.STRING, constants.eUnits.COLOR, st);
							}
							else
							{
								// make mps
								float val = p.getMps(parent);
								result = new Token(eTokenType.NUMBER, constants.eUnits.MPS, "", val);
							}
						}
					}
				}
			}
			result.is_operand = true;
			operands.push(result);
		}
	}
}
