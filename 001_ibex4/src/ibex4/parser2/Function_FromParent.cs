/*
 * Implements the from-parent and from-nearest-specified-value property functions as parser tokens,
 * each in a no-argument and a one-argument form. Every evaluate resolves a property id and hands
 * it to evaluateSpecifiedId with the operand stack. The from-parent pair passes false and the
 * from-nearest-specified-value pair passes true, and that flag is the only difference in how they
 * evaluate. The no-argument forms take the id of the property currently being parsed, while the
 * one-argument forms pop a property name and map it to an id through the rendering context's
 * factory.
 */
using ibex4.logical;
using ibex4.logging;
using ibex4.parser2;

namespace ibex4.parser2
{
    /// <summary>
    /// <para>Description of Function.</para>
    /// Created on Wednesday, May 11, 2005.
    /// </summary>
    internal class Function_FromParent_NoArgs : TokenWithIdEvaluation
    { 

        public Function_FromParent_NoArgs()
            : base(eTokenType.FN_FROM_PARENT, eOperatorClassification.infix, MathPrecedence.FO_FUNC, "from-parent")
        {
        }

        public override void evaluate( ShiftReduceParser parser,
            OperandStack operands)
        {
            ibex4.properties.Property prop = parser.getPropertyBeingParsed();
            // With no property being parsed there is no id to look up, so nothing is pushed onto
            // the operand stack.
            if (prop == null)
            {
                return;
            }
            short id  = prop.getId();
            evaluateSpecifiedId(parser, operands, id, false);
        }
    }




    /// <summary>
    /// <para>Description of Function.</para>
    /// Created on Wednesday, May 11, 2005.
    /// </summary>
    internal class Function_FromParent_OneArg : TokenWithIdEvaluation
    {

        public Function_FromParent_OneArg() 
            : base(eTokenType.FN_FROM_PARENT, eOperatorClassification.infix, MathPrecedence.FO_FUNC, "from-parent")
        {
        }

        public override void evaluate( ShiftReduceParser parser, OperandStack operands)
        {
            
            // The name operand is popped before any check, so it is consumed even when the lookup
            // below fails and nothing is pushed in its place.
            Token prop_name_token = operands.pop();
            //retrieve the literal name of the attribute minus any enclosing quotes
            string prop_name_value = prop_name_token.chars; // assume it has been stripped already

            ObjectWithAttributes container = parser.getContainer();

            // Container, rendering context, factory and name table are checked in turn; an empty
            // name, any missing link or an unknown name ends evaluation silently.
            if ( ibex4.utils.helpers.StringHelper.empty(prop_name_value) == false
                && container != null )
            {
                ibex4.renderer.RenderingContext rc = container.getRC();
                if (rc != null)
                {
                    ibex4.properties.NewFactory factory = rc.getFactory();
                    if (factory != null)
                    {
                        // ContainsKey is checked before indexing so an unknown property name does
                        // not throw.
                        if (factory.nameToId.ContainsKey(prop_name_value))
                        {

                            short id  = factory.nameToId[prop_name_value];
                            evaluateSpecifiedId(parser, operands, id, false);
                        }
                    }
                }
            }
        }
    }




    /// <summary>
    /// <para>Description of Function_FromNearestSpecifiedValue_NoArgs.</para>
    /// Created on Wednesday, May 11, 2005.
    /// </summary>
    internal class Function_FromNearestSpecifiedValue_NoArgs : TokenWithIdEvaluation
    {

        /// <summary>
        /// Registered with the general function token type, unlike the from-parent tokens, but with
        /// the same infix classification and precedence.
        /// </summary>
        public Function_FromNearestSpecifiedValue_NoArgs()
            : base(eTokenType.FN, eOperatorClassification.infix, MathPrecedence.FO_FUNC, "from-nearest-specified-value")
        {
        }

        public override void evaluate( ShiftReduceParser parser, OperandStack operands)
        {
            ibex4.properties.Property prop = parser.getPropertyBeingParsed();

            // for functions having no args... this should never happen
            if (prop == null)
            {
                return;
            }

            short id  = prop.getId();
            // Passing true here is what sets this apart from from-parent's evaluation of the same
            // id.
            evaluateSpecifiedId(parser, operands, id, true);
        }
    }



    /// <summary>
    /// <para>Description of Function_FromNearestSpecifiedValue_OneArg.</para>
    /// Created on Wednesday, May 11, 2005.
    /// </summary>
    internal class Function_FromNearestSpecifiedValue_OneArg : TokenWithIdEvaluation
    {

        public Function_FromNearestSpecifiedValue_OneArg() 
            : base(eTokenType.FN, eOperatorClassification.infix, MathPrecedence.FO_FUNC, "from-nearest-specified-value")
        {
        }

        public override void evaluate( ShiftReduceParser parser, OperandStack operands)
        {
            
            // Same pop-then-look-up sequence as the from-parent one-argument form, differing only
            // in the flag passed at the end.
            Token prop_name_token = operands.pop();
            //retrieve the literal name of the attribute minus any enclosing quotes
            string prop_name_value = prop_name_token.chars; // assume it has been stripped already
            ObjectWithAttributes container = parser.getContainer();

            if ( ibex4.utils.helpers.StringHelper.empty(prop_name_value) == false
                && container != null )
            {
                ibex4.renderer.RenderingContext rc = container.getRC();
                if (rc != null)
                {
                    ibex4.properties.NewFactory factory = rc.getFactory();
                    if (factory != null)
                    {
                        if (factory.nameToId.ContainsKey(prop_name_value))
                        {

                            short id  = factory.nameToId[prop_name_value];
                            evaluateSpecifiedId(parser, operands, id, true);
                        }
                    }
                }
            }
        }
    }
}
