/*
 * Resolves an attribute reference during expression parsing by finding an ancestor of the parser's
 * current container that supplies the value, then pushing that value onto the operand stack as a
 * token. evaluateSpecifiedId reads the container and the property being parsed from the parser and
 * climbs the parent chain. It then makes the found property parse itself if needed and hands its
 * specified text, with units, to makeTokenFromProperty.
 */
using ibex4.logical;

namespace ibex4.parser2 {
    internal abstract class TokenWithIdEvaluation : Operator {
        public TokenWithIdEvaluation(eTokenType intype, eOperatorClassification classif, int aprecedence, string text) : base(intype, classif, aprecedence, text) { }
        /// <summary>
        /// With no container, or when the climb runs past the root, the method returns without
        /// pushing anything, so the operand stack is left unchanged.
        /// </summary>
        protected void evaluateSpecifiedId(ShiftReduceParser parser, OperandStack operands, short id, bool use_parent_where_attribute_exists) {
            logical.ObjectWithAttributes containerTry = (logical.ObjectWithAttributes)parser.getContainer();
            if (containerTry == null) {
                return;
            }
            ObjectWithAttributes container = (ObjectWithAttributes)containerTry;
            logical.ObjectWithAttributes grandparent = container.getParent();

            // Ancestors holding this same property instance are always skipped. With the flag set,
            // the climb also passes ancestors that lack id; otherwise it stops at the first
            // ancestor that does not hold the property being parsed.
            if (use_parent_where_attribute_exists) {
                while (grandparent != null) {
                    if (grandparent.getHasThisInstanceOfAProperty(parser.getPropertyBeingParsed())) {
                        grandparent = (logical.ObjectWithAttributes)grandparent.getParent();
                    }
                    else {
                        if (grandparent.GetHasProperty(id)) {
                            break;
                        }
                        grandparent = (logical.ObjectWithAttributes)grandparent.getParent();
                    }
                }
            }
            else {
                while (grandparent != null) {
                    if (grandparent.getHasThisInstanceOfAProperty(parser.getPropertyBeingParsed())) {
                        grandparent = (logical.ObjectWithAttributes)grandparent.getParent();
                    }
                    else {
                        break;
                    }
                }
            }


            if (grandparent == null) { 
                return;
            }

            properties.Property grandparentValueProperty = (properties.Property)grandparent.get(id);
            grandparentValueProperty.parseIfRequired(grandparent);

            properties.Property propertyBeingParsed = parser.getPropertyBeingParsed();

            string grandparentValue = grandparentValueProperty.getSpecifiedWithUnits();
            Token makeTokenFromProperty = this.makeTokenFromProperty(grandparentValueProperty, container, grandparentValue);
            operands.push(makeTokenFromProperty);
        }
    }
}
