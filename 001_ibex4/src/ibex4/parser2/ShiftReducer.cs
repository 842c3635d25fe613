/*
 * Supplies the stacks and the operator base type used by ShiftReduceParser. OperatorStack and
 * OperandStack are typed wrappers over one untyped Stack each. Operator extends Token with a
 * classification and a precedence. Its evaluate throws unless a subclass overrides it, and its
 * helper turns a property value string into a token typed by the property.
 */
using System;
using ibex4.exceptions;
using System.Collections.Generic;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.constants;
using ibex4.utils.helpers;

namespace ibex4.parser2 {

    #region class TypeSafeStack

    /// <summary>
    /// The base wraps one non-generic Stack shared by its subclasses; each subclass casts on peek
    /// and pop, so an object of another type in _impl makes those casts throw InvalidCastException.
    /// </summary>
    internal abstract class TypeSafeStack {

        protected System.Collections.Stack _impl = new System.Collections.Stack();

        #region int size()

        public int size() {
            return this._impl.Count;
        }
		#endregion

        #region bool empty()

        public bool empty() {
            return this._impl.Count == 0;
        }
		#endregion

        #region void clear()

        public void clear() {
            this._impl.Clear();
        }
		#endregion
    }
	#endregion

    #region class OperatorStack

    internal class OperatorStack : TypeSafeStack {

        #region void push(Operator fn)

        public void push(Operator fn) {
            this._impl.Push(fn);
        }
		#endregion

        #region Operator peek()

        /// <summary>
        /// Peek and pop on an empty stack throw InvalidOperationException from Stack; check empty()
        /// first.
        /// </summary>
        public Operator peek() {
            return (Operator)this._impl.Peek();
        }
		#endregion

        #region Operator pop()

        public Operator pop() {
            return (Operator)this._impl.Pop();
        }
		#endregion
    }
	#endregion

    #region class Operator

    internal abstract class Operator : Token {
		
        public eOperatorClassification classification;
        public int precedence;

        #region constructor Operator(eTokenType intype, eOperatorClassification classif, int aprecedence, string text)

        public Operator(eTokenType intype, eOperatorClassification classif, int aprecedence, string text) : base(intype, text) {
            this.classification = classif;
            this.precedence = aprecedence;
        }
        #endregion

        #region void evaluate(ShiftReduceParser parser, OperandStack operands)

        /// <summary>
        /// Subclasses that take part in evaluation override this; the base version throws, naming
        /// the concrete type.
        /// </summary>
        public virtual void evaluate(ShiftReduceParser parser, OperandStack operands) {
			throw new Exception("no implementation for function " + this.GetType().Name);
        }
		#endregion

        /// <summary>
        /// Builds a token for a property value string: a null property gives a STRING token with
        /// value 0; otherwise the property type decides the token units, and the number comes from
        /// the string with its units removed.
        /// </summary>
        protected Token makeTokenFromProperty(Property prop, ObjectWithAttributes container, string newvalue) {
            Token token = null;

            if (prop == null) {
                token = new Token(eTokenType.STRING, eUnits.STRING, newvalue, 0);
                return token;
            }
            float ptsval = 0;
            string strval = "";

			//
			// what does <apply objects="all" attribute = "width" value="auto"/> mean
			// value="auto" ?
			// it means set the width to zero ...
			//
			if ("auto".Equals(newvalue) && !(prop is StringProperty)) {
				// For any non-string property "auto" is turned into "0pt", so it yields a zero
				// length.
				ptsval = 0;
				newvalue = "0pt";
			}

            // If unit removal or float parsing throws, ptsval stays 0, so symbolic values such as
            // style keywords become tokens with value 0.
            try {
                strval = UnitHelper.removeUnits(newvalue);
                if (prop is StringProperty) {
                    ptsval = 0;
                } else {
                    ptsval = Convert.ToSingle(strval, ByteHelper.NZFormat);
                }
            } catch (Exception) {
                // okay, value is symbol for font-style or symbol for line-style.
            }

            switch (prop.getType()) {
                case ePropertyType.integer:
                // integer and number properties round the value, e.g. a parsed 2.6 becomes 3;
                // Math.Round rounds halves to even, so 2.5 becomes 2.
                case ePropertyType.number: token = new Token(eTokenType.NUMBER, eUnits.SCALAR, newvalue, (Int32)Math.Round(ptsval)); break;
                case ePropertyType.length_cm: token = new Token(eTokenType.NUMBER, eUnits.CM, newvalue, ptsval); break;
                case ePropertyType.length_mm: token = new Token(eTokenType.NUMBER, eUnits.MM, newvalue, ptsval); break;
                case ePropertyType.length_mps: token = new Token(eTokenType.NUMBER, eUnits.MPS, newvalue, ptsval); break;
                case ePropertyType.length_in: token = new Token(eTokenType.NUMBER, eUnits.IN, newvalue, ptsval); break;
                case ePropertyType.length_pc: token = new Token(eTokenType.NUMBER, eUnits.PC, newvalue, ptsval); break;
                case ePropertyType.length_px: token = new Token(eTokenType.NUMBER, eUnits.PX, newvalue, ptsval); break;
                case ePropertyType.length_em: token = new Token(eTokenType.NUMBER, eUnits.EM, newvalue, ptsval); break;
                case ePropertyType.length_pt: token = new Token(eTokenType.NUMBER, eUnits.PT, newvalue, ptsval); break;

                default:
                    // Length and LengthPercentage properties without a specific length type take
                    // their unit from the value's suffix and default to PT; e.g. "12pt" gives a PT
                    // token whose text is just "pt".
                    if (prop is ibex4.properties.bases.Length || prop is ibex4.properties.bases.LengthPercentage) {
						if (newvalue != null) {
							string ending = newvalue.Length >= 2 ? newvalue.Substring(newvalue.Length - 2) : newvalue;

							if (newvalue.EndsWith("pt")) {															
									token = new Token(eTokenType.NUMBER, eUnits.PT, ending, ptsval);
							} else if (newvalue.EndsWith("cm")) {							
									token = new Token(eTokenType.NUMBER, eUnits.CM, ending, ptsval);
							} else if (newvalue.EndsWith("mm")) {								
									token = new Token(eTokenType.NUMBER, eUnits.MM, ending, ptsval);
							} else if (newvalue.EndsWith("in")) {								
									token = new Token(eTokenType.NUMBER, eUnits.IN, ending, ptsval);
							} else if (newvalue.EndsWith("pc")) {							
									token = new Token(eTokenType.NUMBER, eUnits.PC, ending, ptsval);
							} else if (newvalue.EndsWith("px")) {							
									token = new Token(eTokenType.NUMBER, eUnits.PX, ending, ptsval);
							} else if (newvalue.EndsWith("em")) {							
									token = new Token(eTokenType.NUMBER, eUnits.EM, ending, ptsval);
							}
							else {
								token = new Token(eTokenType.NUMBER, eUnits.PT, newvalue, ptsval);
							}
						} else {
							token = new Token(eTokenType.NUMBER, eUnits.PT, newvalue, ptsval);
						}
					} else {
						// Any other property type gives a STRING token carrying whatever number
						// was parsed.
						token = new Token(eTokenType.STRING, eUnits.STRING, newvalue, ptsval);
					}
					break;
			}
			return token;
		}

    } // Operator
	#endregion

    #region class OperandStack

    internal class OperandStack : TypeSafeStack {

        #region void push(Token fn)

        public void push(Token fn) {
            this._impl.Push(fn);
        }
		#endregion

        #region Token peek()

        public Token peek() {
            return (Token)this._impl.Peek();
        }
		#endregion

        #region Token pop()

        public Token pop() {
            return (Token)this._impl.Pop();
        }
		#endregion
    }
	#endregion


}
