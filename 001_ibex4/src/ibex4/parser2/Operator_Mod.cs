/*
 * Defines the infix "mod" operator for the expression parser.
 */
namespace ibex4.parser2
{
   class Operator_Mod : Operator
   {
      public Operator_Mod() : base( eTokenType.MOD, eOperatorClassification.infix, 0, "mod" ) { }

   }

}
