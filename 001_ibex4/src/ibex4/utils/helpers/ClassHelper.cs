/*
 * sameClass compares exact runtime types, so a subclass and its base do not match, and a null on
 * either side gives false. createObjectOfSameClass calls the public parameterless constructor of
 * the argument's runtime type.
 */
using System;

namespace ibex4.utils.helpers
{
    /// <summary>
    /// Used to find find classes to construct per ConstructProperties
    /// </summary>
    internal abstract class ClassHelper
    {
        public static bool sameClass(object a, object b)
        {
            if ((a == null) || (b == null))
            {
                return false;
            }

            if ((a.GetType().Equals(b.GetType())))
            {
                return true;
            }

            return false;
        }

        public static object createObjectOfSameClass(object invoker)
        {
            object newProp = null;
            var args = new Object[] {
            };

            var c = invoker.GetType();
            var p = new Type[] {
            };

            var m = c.GetConstructor(p);

            // Types that have only parameterised or non-public constructors end here with an
            // Exception naming the type.
            if (m == null)
            {
                throw new Exception("error type '" + c.Name + "' does not have a no-argument constructor");
            }

            newProp = m.Invoke(args);

            return newProp;
        }
    }
}
