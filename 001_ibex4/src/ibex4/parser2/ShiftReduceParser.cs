/*
 * Turns a property's text value into a typed property value, using a shift-reduce
 * operator-precedence parser over a hand-written tokenizer. parse normalises whitespace, checks a
 * small table of common literals, then repeatedly pulls tokens from getNextToken: operands go onto
 * an operand stack, and operators go through a static decision table that says whether to shift,
 * reduce or resolve by precedence. When input ends, the remaining operators are reduced and the
 * single remaining operand's units pick the property type that is written back. A static keyword
 * table, filled once under a lock, lets hyphenated keywords stay single tokens.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.parser;
using ibex4.properties;
using ibex4.regularex;
using ibex4.utils.helpers;
using System;
using System.Text;

namespace ibex4.parser2
{
	internal class ShiftReduceParser : ParserBase
	{
		/// <summary>
		/// Registers the instance cache of common literal values, then fills the shared keyword and
		/// decision tables under the static lock.
		/// </summary>
		public ShiftReduceParser()
		{
			_common_expressions["0"]		= new ibex4.properties.bases.GenericProperty(ePropertyType.integer, 	"0");
			_common_expressions["1"]		= new ibex4.properties.bases.GenericProperty(ePropertyType.integer, 	"1");
			_common_expressions["0pt"]		= new ibex4.properties.bases.GenericProperty(ePropertyType.length_pt, 	"0");
			_common_expressions["2pt"]		= new ibex4.properties.bases.GenericProperty(ePropertyType.length_pt, 	"2");
			_common_expressions["0%"]		= new ibex4.properties.bases.GenericProperty(ePropertyType.percentage, 	"0");

			lock(_lock)
			{
				// Keywords are built only by the first constructor to find the map empty; later
				// instances reuse the shared map.
				if (_static_keywords.size() == 0)
				{
					for (int i=0; i<Ids.names.Length; i++)
					{
						string name = Ids.names[i];
						if (name != null)
						{
							// For each hyphenated name, every proper prefix made of whole segments
							// becomes a key, e.g. "x-y-z" adds "x" and "x-y" but not "x-y-z"
							// itself. The tokenizer only asks whether the text before a '-' is
							// such a key.
							if (name.IndexOf("-") > -1)
							{
								string[] _split = RegexWrapper.Split(name, "-");
								StringBuilder _sb = new StringBuilder();
								for (int j=0; j<_split.Length-1; j++)
								{
									if (j > 0)
									{
										 _sb.Append("-");
									}
									_sb.Append(_split[j]);
									string _key = _sb.ToString();
									_static_keywords.setString(_key, _key);
								}
							}
						}
					}
					// Short forms map to their full keyword, e.g. "from" and "from-table" both map
					// to "from-table-column". Since the tokenizer checks only keys, each lets a
					// following '-' continue the token.
					_static_keywords.setString("inherited-property-value", "inherited-property-value");
					_static_keywords.setString("inherited-property", "inherited-property-value");
					_static_keywords.setString("inherited", "inherited-property-value");
					_static_keywords.setString("from-table-column", "from-table-column");
					_static_keywords.setString("from-table", "from-table-column");
					_static_keywords.setString("from", "from-table-column");
					_static_keywords.setString("from-nearest-specified", "from-nearest-specified-value");
					_static_keywords.setString("from-nearest", "from-nearest-specified-value");
					_static_keywords.setString("label", "label-start-and-end");
					_static_keywords.setString("body", "body-start-and-end");
					_static_keywords.setString("proportional-column-width", "proportional-column-width");
					_static_keywords.setString("proportional-column", "proportional-column-width");
					_static_keywords.setString("proportional", "proportional-column-width");
					_static_keywords.setString("folio", "folio-odd");
					_static_keywords.setString("folio", "folio-even");
				}

				/* prefix */
				_static_decision_table.set(eOperatorClassification.prefix, eOperatorClassification.prefix, 					eDecision.push);
				// Rows are the classification of the operator on top of the stack, columns that of
				// the incoming operator. Unlike the keywords, the table is rewritten by every
				// constructor, with the same values each time.
				_static_decision_table.set(eOperatorClassification.prefix, eOperatorClassification.postfix, 				eDecision.oops);
				_static_decision_table.set(eOperatorClassification.prefix, eOperatorClassification.infix, 					eDecision.oops);
				_static_decision_table.set(eOperatorClassification.prefix, eOperatorClassification.confix_open, 			eDecision.push);
				_static_decision_table.set(eOperatorClassification.prefix, eOperatorClassification.confix_or_function_close,eDecision.operate);
				_static_decision_table.set(eOperatorClassification.prefix, eOperatorClassification.function_open, 			eDecision.oops);
				_static_decision_table.set(eOperatorClassification.prefix, eOperatorClassification.end_of_input, 			eDecision.operate);
				_static_decision_table.set(eOperatorClassification.prefix, eOperatorClassification.comma, 					eDecision.operate);
				/* postfix */
				_static_decision_table.set(eOperatorClassification.postfix, eOperatorClassification.postfix, 				eDecision.operate);
				_static_decision_table.set(eOperatorClassification.postfix, eOperatorClassification.infix, 					eDecision.operate);
				_static_decision_table.set(eOperatorClassification.postfix, eOperatorClassification.confix_or_function_close,eDecision.operate);
				_static_decision_table.set(eOperatorClassification.postfix, eOperatorClassification.function_open, 		eDecision.operate);
				_static_decision_table.set(eOperatorClassification.postfix, eOperatorClassification.end_of_input, 			eDecision.operate);
				_static_decision_table.set(eOperatorClassification.postfix, eOperatorClassification.comma, 					eDecision.operate);
				/* infix */
				_static_decision_table.set(eOperatorClassification.infix, eOperatorClassification.prefix, 					eDecision.push);
				_static_decision_table.set(eOperatorClassification.infix, eOperatorClassification.postfix, 					eDecision.oops);
				_static_decision_table.set(eOperatorClassification.infix, eOperatorClassification.infix, 					eDecision.oops_associativity);
				_static_decision_table.set(eOperatorClassification.infix, eOperatorClassification.confix_open, 				eDecision.push);
				_static_decision_table.set(eOperatorClassification.infix, eOperatorClassification.confix_or_function_close, eDecision.operate);
				_static_decision_table.set(eOperatorClassification.infix, eOperatorClassification.function_open, 			eDecision.oops);
				_static_decision_table.set(eOperatorClassification.infix, eOperatorClassification.end_of_input, 			eDecision.operate);
				_static_decision_table.set(eOperatorClassification.infix, eOperatorClassification.comma, 					eDecision.operate);
				/* confix open */
				_static_decision_table.set(eOperatorClassification.confix_open, eOperatorClassification.prefix, 			eDecision.push);
				_static_decision_table.set(eOperatorClassification.confix_open, eOperatorClassification.postfix, 			eDecision.push);
				_static_decision_table.set(eOperatorClassification.confix_open, eOperatorClassification.infix, 			eDecision.push);
				_static_decision_table.set(eOperatorClassification.confix_open, eOperatorClassification.confix_open, 		eDecision.push);
				_static_decision_table.set(eOperatorClassification.confix_open, eOperatorClassification.confix_or_function_close, eDecision.operate);
				_static_decision_table.set(eOperatorClassification.confix_open, eOperatorClassification.function_open, 	eDecision.push);
				_static_decision_table.set(eOperatorClassification.confix_open, eOperatorClassification.end_of_input, 		eDecision.operate);
				// A comma directly after an open bracket is dropped, leaving the operands on
				// either side on the operand stack uncombined.
				_static_decision_table.set(eOperatorClassification.confix_open, eOperatorClassification.comma, 			eDecision.discard);
				/* confix or function close */
				_static_decision_table.set(eOperatorClassification.confix_or_function_close, eOperatorClassification.prefix, 		eDecision.operate);
				_static_decision_table.set(eOperatorClassification.confix_or_function_close, eOperatorClassification.postfix, 		eDecision.operate);
				_static_decision_table.set(eOperatorClassification.confix_or_function_close, eOperatorClassification.infix, 		eDecision.operate);
				_static_decision_table.set(eOperatorClassification.confix_or_function_close, eOperatorClassification.confix_open, 	eDecision.operate);
				_static_decision_table.set(eOperatorClassification.confix_or_function_close, eOperatorClassification.confix_or_function_close, 	eDecision.operate);
				_static_decision_table.set(eOperatorClassification.confix_or_function_close, eOperatorClassification.function_open, 	eDecision.operate);
				_static_decision_table.set(eOperatorClassification.confix_or_function_close, eOperatorClassification.end_of_input,		eDecision.operate);
				/* function open */
				_static_decision_table.set(eOperatorClassification.function_open, eOperatorClassification.prefix, 			eDecision.push);
				_static_decision_table.set(eOperatorClassification.function_open, eOperatorClassification.postfix, 			eDecision.push);
				_static_decision_table.set(eOperatorClassification.function_open, eOperatorClassification.infix, 			eDecision.push);
				_static_decision_table.set(eOperatorClassification.function_open, eOperatorClassification.confix_open, 		eDecision.push);
				_static_decision_table.set(eOperatorClassification.function_open, eOperatorClassification.confix_or_function_close, 	eDecision.push);
				_static_decision_table.set(eOperatorClassification.function_open, eOperatorClassification.function_open, 	eDecision.push);
				_static_decision_table.set(eOperatorClassification.function_open, eOperatorClassification.end_of_input, 	eDecision.operate);
				/* comma */
				_static_decision_table.set(eOperatorClassification.comma, eOperatorClassification.prefix, 					eDecision.operate);
				_static_decision_table.set(eOperatorClassification.comma, eOperatorClassification.postfix, 					eDecision.operate);
				_static_decision_table.set(eOperatorClassification.comma, eOperatorClassification.infix,					eDecision.operate);
				_static_decision_table.set(eOperatorClassification.comma, eOperatorClassification.confix_open, 				eDecision.operate);
				_static_decision_table.set(eOperatorClassification.comma, eOperatorClassification.confix_or_function_close, eDecision.operate);
				_static_decision_table.set(eOperatorClassification.comma, eOperatorClassification.function_open, 			eDecision.operate);
				_static_decision_table.set(eOperatorClassification.comma, eOperatorClassification.end_of_input, 			eDecision.operate);
			}
		}

		public Token additiveExpression()
		{
			return null;
		}

		/// <summary>
		/// Makes two operands share one unit before arithmetic. A unitless (NONE or SCALAR) side
		/// takes the other's unit label without changing its value, e.g. 2 and 3pt make the 2 into
		/// 2pt. Two real units convert b into a's unit. Null operands or equal units are left
		/// alone.
		/// </summary>
		public void makeUnitsSame(Token a, Token b)
		{
			if (a == null || b == null)
			{
				return;
			}
			if (a.units == b.units)
			{
				return;
			}
			
			if (a.units == eUnits.NONE || a.units == eUnits.SCALAR)
			{
				a.units = b.units;
			}
			else
			{
				if (b.units == eUnits.NONE || b.units == eUnits.SCALAR)
				{
					b.units = a.units;
				}
				else
				{
					// Convert the units in the second operand to the same ref as the first operand...
					b.convertUnitsTo(a.units);
				}
			}
		}
		
		/// <summary>
		/// Together with restoreOffset, lets a caller record the tokenizer's read position in
		/// _expression and rewind to it.
		/// </summary>
		public int getOffset()
		{
			return _offset;
		}
		
		public void restoreOffset(int value)
		{
			_offset = value;
		}
		
		/// <summary>
		/// Reads one token starting at _offset and leaves _offset just past it. Leading spaces are
		/// skipped, and a space after text ends the token. A special character on its own forms a
		/// one-character token, and a special character after text ends the token without being
		/// consumed. For "2pt+3pt", successive calls read "2pt", "+", "3pt", then an EofToken once
		/// nothing is left.
		/// </summary>
		public Token getNextToken(eStates state)
		{
			int _start = _offset;
            char _ch;
			while (_offset < _expression.Length)
			{
 				if (_offset-_start == 1)
 				{
 					if (_expression[_start] == '(')
 					{
 						return new OpenBracketToken();
 					}
 					else
 					{
 						if (_expression[_start] == ')')
 						{
 							return new CloseBracketToken();
 						}
 					}
				}

				if (_offset >= _expression.Length)
                    break;

                _ch = _expression[_offset];
				bool _special_char = false;
				if (SPECIAL.IndexOf(_ch) >= 0)
				{
					_special_char = true;
				}
				// A '-' normally splits tokens, as in "10-2" giving "10", "-", "2", but it stays
				// inside the token when the text read so far, with or without one leading quote,
				// is a keyword prefix.
				if (_ch == '-')
				{
					string key = new string(_expression, _start, _offset - _start);
					if (_static_keywords.ContainsKey(key))
					{
						_special_char = false;
					}
					if (key.Length > 1 && key.StartsWith("'"))
					{
						key = key.Substring(1);
						if (_static_keywords.ContainsKey(key))
						{
							_special_char = false;
						}
					}
				}

				if (!_special_char)
				{
					_offset++;
				}
				else
				{
					if (_ch == ' ' || _ch == '\t')
					{
                        if (_offset > _start)
							break;
						else
						{
							_start++;
							_offset++;
						}
					}
					else
					{
						if (_offset-_start == 0)
						{
							_offset++;
							break;
						}
						else
						{
							// special char at end of token
							break;
						}
					}
				}
			}
			// No characters consumed means end of input; otherwise the text is classified by
			// Token.make, which also receives the current pre/post-operand state.
			if (_offset == _start)
			{
				return new EofToken();
			}
			else
			{
				string buffer = new string(_expression, _start, _offset - _start);
				return Token.make(this, state, buffer);
			}
		}

		public Property getPropertyBeingParsed()
		{
			return _property_being_parsed;
		}
		
		public ibex4.logical.ObjectWithAttributes getContainer()
		{
			return _container;
		}

		/// <summary>
		/// Only valid when _current is an operator; the cast fails for operand tokens.
		/// </summary>
		private void shift()
		{
			_operators.push((Operator)_current);
		}

		/// <summary>
		/// Pops one operator and evaluates it against the operand stack. With check_current set, a
		/// closing bracket as the current token, or a popped closing bracket at end of input,
		/// instead unwinds back to the matching open bracket. A popped end-of-input marker is
		/// discarded without evaluation.
		/// </summary>
		private void reduce(bool check_current)
		{
			if (check_current)
			{
				if (_current is CloseBracketToken)
				{
					reduceCloseBracket();
					return;
				}
			}
			if (_operators.size() < 1)
			{
				// Caught by parse like any other failure, so this ends the parse with only a log
				// entry.
				throw new Exception("not enough operators on stack");
			}
			Operator op = _operators.pop();
			if (check_current)
			{
				if (_current is EofToken)
				{
					if (op is CloseBracketToken)
					{
						reduceCloseBracket();
						return;
					}
				}
			}
			if (op.classification == eOperatorClassification.end_of_input)
			{
				return;
			}
			op.evaluate(this, _operands);
		}

		/// <summary>
		/// Evaluates every operator above the nearest OpenBracketToken, innermost first, then pops
		/// the bracket itself, so "(1+2)" leaves just the sum on the operand stack.
		/// </summary>
		private void reduceCloseBracket()
		{
			Operator op;
			Operator op1;
			while (!(_operators.peek() is OpenBracketToken))
			{
				op = _operators.pop();
				if (op.classification == eOperatorClassification.end_of_input)
				{
					return;
				}
				op.evaluate(this, _operands);
			}
			op = _operators.pop();
			if (_operators.empty())
			{
				return;
			}
			op1 = _operators.peek();
		}

		private void precedenceAssociativity()
		{
			if (_current is CommaToken)
			{
				precedenceAssociativity_Comma();
			} 
			else 
			{
				precedence();
			}
		}
		 
		/// <summary>
		/// At a comma, only a single infix operator on top is reduced, closing the expression
		/// before the comma. Nothing is shifted, so the comma itself is not kept.
		/// </summary>
		private void precedenceAssociativity_Comma()
		{
			Operator o1 = _operators.peek();
			if (o1.classification == eOperatorClassification.infix)
			{
				reduce(false);
			}
		}
		 
		/// <summary>
		/// Shifts the incoming operator if it binds tighter than the top operator. Otherwise it
		/// reduces the top operator and any further infix or prefix operators whose precedence is
		/// at least as high, then shifts. Equal precedence reduces the older operator first, so
		/// a-b+c groups as (a-b)+c when both share a precedence.
		/// </summary>
		private void precedence()
		{
			Operator o1 = _operators.peek();
			if (!(_current is Operator))
			{
				throw new ParseFailedException(new string(_expression));
			}
			else
			{
				Operator o2 = (Operator)_current;
				if (o1.precedence < o2.precedence)
				{
					shift();
					return;
				}
				else if (o1.precedence >= o2.precedence)
				{
					reduce(false);
					while (!_operators.empty()
						&& (_operators.peek().classification == eOperatorClassification.infix || _operators.peek().classification == eOperatorClassification.prefix)
						&& _operators.peek().precedence >= o2.precedence)
					{
						reduce(false);
					}
					shift();
					return;
				}
				else
				{
					reduce(false);
					shift();
				}
			}
		}

		/// <summary>
		/// Sets property from expr and never lets an exception escape. Parsing failures are logged,
		/// and in that case this call does not write a value.
		/// </summary>
		public override void parse(ibex4.logical.ObjectWithAttributes container, Property property, string expr)
		{
			_operands.clear();
			_operators.clear(); // Reset in case parse fails and an exception is thrown...
			_property_being_parsed = property;
			// Null, empty and blank input all become an empty string value without running the
			// parser.
			if (expr == null || expr.Length == 0)
			{
				_property_being_parsed.set(ePropertyType.strng, "");
				return;
			}
			else if (StringHelper.empty(expr))
			{
				_property_being_parsed.set(ePropertyType.strng, "");
				return;
			}
            _expression = new char[expr.Length];
            int efflen = 0;
			// remove any \n, \r and \t and repeated spaces from the expression and set the value...
			for (int i=0; i<expr.Length; i++)
			{
				char b = expr[i];
				if (b != '\n' && b != '\r' && b != '\t')
				{
					if (b == ' ')
					{
						if (efflen == 0 || (efflen > 0 && _expression[efflen-1] != ' '))
						{
                            _expression[efflen] = b;
							efflen++;
						}
					}
					else
					{
						_expression[efflen] = b;
						efflen++;
					}
				}
			}

            // The buffer was sized for the raw input, so it is shrunk to the characters actually
            // kept; the tokenizer relies on _expression.Length as the end.
            if (efflen < _expression.Length)
            {
                char[] newbuffer = _expression;
                _expression = new char[efflen];
                Array.Copy(newbuffer, 0, _expression, 0, efflen);
            }

			if (StringHelper.empty(_expression))
			{
				_property_being_parsed.set(ePropertyType.strng, "");
				return;
			}
			// The cache is keyed by the raw expr, not the normalised text, so only exact matches
			// such as "0pt" skip the parser.
			Property _common = (Property)_common_expressions[expr];
			if (_common != null)
			{
				_property_being_parsed.setFrom(_common);
				return;
			}
			// The tokenizer restarts at the beginning of the normalised buffer, and the container
			// is stored for tokens and operators that query it during evaluation.
			_offset = 0;
			_container = container;
			bool _eof = false;
			eStates _state = eStates.pre_operand;
			try
			{
				while (!_eof)
				{
					_current = getNextToken(_state);
					// Unrecognised text is kept as a plain string operand rather than rejected.
					if (_current.type == eTokenType.UNKNOWN)
					{
						_current.type = eTokenType.STRING;
						_current.is_operand = true;
					}
					else
					{
						switch (_current.type)
						{
							case eTokenType.NUMBER:
							case eTokenType.STRING:
							case eTokenType.IDENTIFIER:
							{
								_current.is_operand = true;
								break;
							}
						}
					}
					if (_current.is_operand)
					{
						_operands.push(_current);
					}
					else
					{
						if (_operators.empty())
						{
							shift();
						}
						else
						{
							Operator op = _operators.peek();
							Operator _current_operator = (Operator)_current;
							eOperatorClassification op_classf = op.classification;
							eOperatorClassification _current_operator_classf = _current_operator.classification;
							// Chooses the action from the classifications of the top operator and
							// the incoming one. "operate" reduces without shifting the incoming
							// operator, so an end-of-input or comma token that triggers it is not
							// pushed.
							eDecision decision = _static_decision_table.get(op_classf, _current_operator_classf);
							if (decision == eDecision.undefined)
							{
								// Thrown inside the try, so it is logged by the catch below rather
								// than reaching the caller.
								throw new ParseFailedException("unable to parse " + new string(_expression) + " (decision table empty)");
							}
							if (decision == eDecision.push)
							{
								shift();
							}
							else if (decision == eDecision.operate)
							{
								reduce(true);
							}
							else if (decision == eDecision.oops)
							{
								precedence();
							}
							else if (decision == eDecision.oops_associativity)
							{
								precedenceAssociativity();
							}
							else if (decision == eDecision.discard)
							{
								// noop
							}
						}
					}
					// The state flips to post_operand after an operand, and back to pre_operand
					// after an infix operator or a function opening. Prefix and postfix operators
					// leave it unchanged, and the tokenizer receives it on the next read.
					switch (_state)
					{
						case eStates.pre_operand:
						{
							if (_current.is_operand)
							{
								_state = eStates.post_operand;
							}
							break;
						}
						case eStates.post_operand:
						{
							if (_current is Operator)
							{
								Operator opr = (Operator)_current;
								if (opr.classification == eOperatorClassification.infix || opr.classification == eOperatorClassification.function_open)
								{
									_state = eStates.pre_operand;
								}
							}					
							break;
						}
					}
					if (_current is EofToken)
					{
						_eof = true;
					}
				}

				// At end of input, every operator still stacked is reduced in stack order, without
				// bracket matching.
				if (_eof)
				{
					while (_operators.size() > 0)
					{
						reduce(false);
					}
				}

				// Two leftover operands with no operator between them are joined by pushing a
				// binary plus and reducing once; three or more are an error.
				if (_operands.size() > 1)
				{
					if (_operands.size() == 2)
					{
						_operators.push(new Operator_BinaryPlus());
						reduce(false);
					}
					else
					{
						throw new Exception("more than one operand left on stack");
					}				
				}

				if (_operands.size() < 1)
				{
					throw new Exception("no operands left on stack");
				}

				// The units of the final operand decide the property type. Lengths and plain
				// numbers are formatted with ByteHelper.NZFormat, and strings and colours are
				// taken from the token's text.
				Token operand = _operands.peek();

				string st;
				switch (operand.units)
				{
					case eUnits.CM:
					{
						_property_being_parsed.set(ePropertyType.length_cm, Convert.ToString(operand.value, ByteHelper.NZFormat));
						break;
					}
					case eUnits.PX:
					{
						_property_being_parsed.set(ePropertyType.length_px, Convert.ToString(operand.value, ByteHelper.NZFormat));
						break;
					}
					case eUnits.EM:
					{
						_property_being_parsed.set(ePropertyType.length_em, Convert.ToString(operand.value, ByteHelper.NZFormat));
						break;
					}
					case eUnits.MM:
					{
						_property_being_parsed.set(ePropertyType.length_mm, Convert.ToString(operand.value, ByteHelper.NZFormat));
						break;
					}
					// Points go through setPts with a "pt" suffix instead of set with a length
					// type, e.g. a value of 12 is passed as "12pt".
					case eUnits.PT:
					{
						st = Convert.ToString(operand.value, ByteHelper.NZFormat) + "pt";
						_property_being_parsed.setPts(st);
						break;
					}
					case eUnits.PC:
					{
						_property_being_parsed.set(ePropertyType.length_pc, Convert.ToString(operand.value, ByteHelper.NZFormat));
						break;
					}
					case eUnits.IN:
					{
						_property_being_parsed.set(ePropertyType.length_in, Convert.ToString(operand.value, ByteHelper.NZFormat));
						break;
					}
					case eUnits.NONE:
					case eUnits.SCALAR:
					{
						_property_being_parsed.set(ePropertyType.number, Convert.ToString(operand.value, ByteHelper.NZFormat));
						break;
					}
					case eUnits.MPS:
					{
						_property_being_parsed.set(ePropertyType.length_mps, Convert.ToString(operand.value, ByteHelper.NZFormat));
						break;
					}
					case eUnits.STRING:
					{
						_property_being_parsed.set(ePropertyType.strng, operand.chars);
						break;
					}
					case eUnits.COLOR:
					{
						_property_being_parsed.set(ePropertyType.color, operand.chars);
						break;
					}
					// Units with no case here are logged as severe, and the property is left
					// without a value from this parse.
					default:
					{
						Logger.getLogger().severe("Failed to set property, missing units in case statement result.= "+operand.units);
						break;
					}
				}
			}
			catch (Exception e)
			{
				// Every failure, including ParseFailedException, is logged at info level with the
				// original expression and is not rethrown.
				Logger.getLogger().info("error parsing expression "+ expr + " [" + e.Message + "]");
			}
		}

		/// <summary>
		/// Shared by all instances: keys are hyphen-split keyword prefixes and short forms, and the
		/// value is the full keyword.
		/// </summary>
		private static ExtendedMap<object, object> _static_keywords = new ExtendedMap<object, object>();
		private static DecisionTable _static_decision_table = new DecisionTable();
		/// <summary>
		/// An empty array used purely as the monitor object that serialises filling the static
		/// tables.
		/// </summary>
		private static byte[] _lock = new byte[0];

		/* instance */
		private const string SPECIAL = "-+/* (),";

		private int _offset;
		/// <summary>
		/// The normalised expression being tokenised: no newlines, carriage returns or tabs, and no
		/// repeated spaces.
		/// </summary>
		public char[] _expression;
		private Property _property_being_parsed;
		private ibex4.logical.ObjectWithAttributes _container;
		/// <summary>
		/// The token most recently read in parse; shift, reduce and precedence all act on it.
		/// </summary>
		private Token _current;
		private OperandStack _operands = new OperandStack();
		private OperatorStack _operators = new OperatorStack();
		/// <summary>
		/// Per instance, this maps exact literal text such as "0pt" to a prebuilt property whose
		/// value parse copies directly.
		/// </summary>
		private ExtendedMap<object,object> _common_expressions = new ExtendedMap<object, object>();
	}
}
