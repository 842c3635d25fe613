using System;

namespace ibex4.properties.shorthand
{
	/// <summary>  BNF = [ <length> | <page-size> | auto ] && [ portrait | landscape ]?
	/// 
	/// Makes no sense yet, so it is reserved for future use.</summary>

    [Serializable]
    internal class SizeProperty : UnimplementedShortHandProperty
    {

        /// <summary>
        /// This returns the same text as the static getPropertyName, so the instance and the static
        /// lookup agree.
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        public static string getPropertyName()
        {
            return "size";
        }

    }
}
