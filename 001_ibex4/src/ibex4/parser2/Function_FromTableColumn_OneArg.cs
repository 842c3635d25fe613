/*
 * One-argument form of "from-table-column": the property name comes from the popped argument
 * instead of from the property being parsed. Surrounding quotes are stripped and the name becomes
 * an id. The value is then read from the first table column whose zero-based number falls inside
 * the containing cell's column range. Any failed step logs a warning and pushes the default STRING
 * token "auto". A matching column that lacks the property also yields "auto".
 */
using exceptions=ibex4.exceptions;
using constants=ibex4.constants;
using Logger = ibex4.logging.Logger;
using formattingobjects=ibex4.formattingobjects;
using tables=ibex4.formattingobjects.tables;
using logical=ibex4.logical;
using logging=ibex4.logging;
using properties=ibex4.properties;
using utils=ibex4.utils;
using System;

namespace ibex4.parser2
{
	class Function_FromTableColumn_OneArg : Operator
	{
		public Function_FromTableColumn_OneArg() : base(eTokenType.FN, eOperatorClassification.prefix, 21, "from-table-column")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			String param_str = null;
			// A missing argument is an error and is thrown as IbexException rather than logged.
			if (operands.size() < 1)
			{
				throw new exceptions.IbexException("Missing argument for from-table-column function");
			}
			Token param = operands.pop();
			// With a null name, param_str stays null and that null is passed to the name lookup
			// below.
			if (param.chars == null)
			{
				Logger.getLogger().warning("cannot parse from-table-column '" + param.chars + "' - parent property name is null");
			}
			else
			{
				// One leading quote and one trailing quote are removed independently. So 'width'
				// becomes width, and a mismatched pair such as 'width" is stripped too.
				// Substring(1, Length-1) drops only the first character, and the trailing check
				// then runs on the shortened string.
				if (param.chars.StartsWith("\'") || param.chars.StartsWith("\"") )
				{
					param.chars = param.chars.Substring(1, param.chars.Length-1);
				}
				if (param.chars.EndsWith("\'") || param.chars.EndsWith("\"") )
				{
					param.chars =param.chars.Substring(0, param.chars.Length-1);
				}
				param_str = param.chars;
			}
			Token result = new Token(eTokenType.STRING, constants.eUnits.STRING, "auto", (float)0.0);

			// An id of 0 means the stripped name is not a known property.
			short id = utils.helpers.IntHelper.shortFromObject(constants.Ids.nameToId[param_str]);
			if (id == 0)
			{
				Logger.getLogger().warning("cannot parse from-table-column  '" + param_str + "'");
			}
			else
			{
				logical.ObjectWithAttributes container = parser.getContainer();
				if (container == null)
				{
					Logger.getLogger().warning("cannot parse from-table-column  '" + param_str + "' - container is null");
				}
				else
				{
					formattingobjects.tables.FOTableCell c = container.getContainingCell();
					if (c == null)
					{
						Logger.getLogger().warning("cannot parse from-table-column  '" + param_str + "' - cannot find containing cell");
					}
					else
					{
						int col_num_low=c.getColumnNumberLowestZeroBased();
						int col_num_high = c.getColumnNumberHighestZeroBased();
						ibex4.formattingobjects.tables.FOTable t = c.getContainingTable();
						if (t == null)
						{
							Logger.getLogger().warning("cannot parse from-table-column  '" + param_str + "' - cannot find containing table");
						}
						else
						{
							formattingobjects.ExtendedList<Object> lst = t.getColumns();
							if (lst == null || lst.empty())
							{
								Logger.getLogger().warning("cannot parse from-table-column  '" + param_str + "' - containing table has no columns");
							}
							else
							{
								ibex4.formattingobjects.tables.FOTableColumn col=null;
								// The first match in list order wins: a cell covering columns 1 to
								// 2 uses whichever of those columns is listed first. Entries must
								// be FOTableColumn, or the foreach cast throws.
								foreach (ibex4.formattingobjects.tables.FOTableColumn lyr in lst)
								{
									int col_num = lyr.getCorrectColumnNumberZeroBased();
									if (col_num >= col_num_low && col_num <= col_num_high)
									{
										col = lyr;
										break;
									}
								}
								if (col == null)
								{
									Logger.getLogger().warning("cannot parse from-table-column  '" + param_str + "' - cell is column# " + col_num_low + "-" + col_num_high + " cannot find matching column");
								}
								else
								{
									properties.Property p = col.get(id);
									// A column that lacks the property leaves the result at
									// "auto".
									if (p != null)
									{
										result = makeTokenFromProperty(p, container, p.getString(container));
									}
								}
							}
						}
					}
				}
			}
			// The flag is set before the push on every path.
			result.is_operand = true;
			operands.push(result);
		}
	}
}
