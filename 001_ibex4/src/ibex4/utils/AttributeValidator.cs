/*
 * Validates attribute values by property id, returning false and logging a warning when a value is
 * rejected; ids without a rule are accepted.
 */
using System;
using ibex4.logging;
using ibex4.constants;
using ibex4.renderer;
using ibex4.regularex;

namespace ibex4.utils
{
    /**
    Checks the values of selected attributes by their property id.
    */
    internal class AttributeValidator  
    {
        private AttributeValidator()
        {
        }

        
        public static bool getIsValid(RenderingContext rc , int id, string value)
        {  
            
        // Only id 95 has a check; every other id falls through to true.
        switch (id )
        {
             case 95:
                return getIsValidDisplayAlign(rc, value);
        }
        
        return true; //default behavior
        
        }
        
       public static bool getIsValidDisplayAlign(RenderingContext rc , string value)
       {
           // A new regex wrapper is made from the context's factory on each call, with the four
           // allowed keywords as alternatives.
           RegexWrapper regexp = rc.getRegexWrapperFactory().make( "auto|before|after|center" );
           if ( ! regexp.getIsMatch( value) )
            {
                Logger.getLogger().warning("Attribute "+Ids.names[95]+" has invalid value '"
                    +value+"'");
                return false;
            }
            return true;
       
       }

    }
}
