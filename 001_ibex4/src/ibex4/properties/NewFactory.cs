/*
 * Creates Property objects for attribute ids, preferring a shared instance from the base class and
 * otherwise invoking a per-id constructor through reflection. The value-taking make never sets a
 * value on a shared instance; it swaps in a fresh writable one first. For ids flagged in cached,
 * it keeps one property per distinct value string. Construction failures are swallowed and show up
 * as null returns, and every newly built property is initialised with the rendering context held
 * since construction.
 */
using System;
using ibex4.logical;
using ibex4.parser;
using ibex4.properties.shorthand;
using ibex4.renderer;

namespace ibex4.properties
{
    internal class NewFactory : BasePropertyFactory
    {
        /// <summary>
        /// Rendering context passed to every new property's initialise call, and also to the
        /// constructor in makeNew and makeSingleSharedInstance.
        /// </summary>
        private RenderingContext _rc;
        private Object[] _constructorParms = new Object[0];
        /// <summary>
        /// Maps an attribute id to an inner map from value string to the property built for it;
        /// inner maps are created on first use in make(short, String, int).
        /// </summary>
        private collections.ExtendedMap<short, object> property_cache = new collections.ExtendedMap<short, object>();
        public NewFactory(RenderingContext rc) {
            _rc = rc;
            constants.Ids dummy = new constants.Ids();
            populateSharedProperties();
        }

        /// <summary>
        /// returns the required Property corresponding to the id
        /// </summary>
        /// <param name="id">attribute id</param>
        /// <returns></returns>
        public Property make(int id)
        {
            // A shared instance is returned as-is, so repeated calls can return the same object;
            // the value overload swaps it for a new instance before setting a value.
            Property property = _sharedProperties[id];
            if (property != null)
            {
                return property;            
            }
            
            System.Reflection.ConstructorInfo constructorInfo = _constructors[id];
            if (constructorInfo == null)
            {                
                return null;
            }
            try
            {
                // Invoked with an empty argument array. An exception, or a result that is not a
                // Property, yields null.
                Object obj = constructorInfo.Invoke(_constructorParms);
                if (obj is Property)
                {
                    property = (Property) obj;
                }
                else
                {
                    property = null;
                }
            }
            catch (Exception)
            {
                property = null;
            }
            if (property != null)
            {
                property.initialise(_rc);
            }
            return property;
        }

        public void createPropertiesUsingExpander(RenderingContext rc, ObjectWithAttributes container, int id, string value) {
            // An expander known to the rendering context is preferred. Otherwise one is
            // constructed for the id; if that throws, the exception is dropped and no properties
            // are created.
            ShortHandPropertyExpander expander = rc.getExpander(id);
            if (expander == null) {
                System.Reflection.ConstructorInfo constructorInfo = _constructors[id];
                if (constructorInfo == null) {
                    return;
                }
                try {
                    expander = (ShortHandPropertyExpander)constructorInfo.Invoke(_constructorParms);
                } catch (System.Exception) {
                }
            }
            if (expander != null) {
                expander.createRealProperties(rc, container, value);
            }
        }
        /**
         * creates a class for the attribute named key with the value 'value' or return null if not possible
         * 
         * 
         */
        public Property make(short id, String value, int required_precision) {
            Property property = null;
            // Example: if the value is already stored at precision 2, a request for precision 2
            // returns the stored object. A request for precision 3 builds a new property and
            // overwrites the entry for that value.
            if (cached[id])
            {
                collections.ExtendedMap<Object, object> cachedForId = (collections.ExtendedMap<Object, Object>)property_cache.get(id);
                if (cachedForId == null)
                {
                    cachedForId = new collections.ExtendedMap<Object, object>();
                    property_cache.Add(id, cachedForId);
                }
                Property cached = (Property)cachedForId.getObject(value);
                if (cached != null) {
                    if (cached.getPrecision() == required_precision) {
                        return cached;
                    }
                }
                // If make yields null here, control falls through to the uncached path below,
                // which tries make again.
                property = make((int)id);
                if (property != null) {
                    // This is a reference comparison: setSpecified must not touch the shared
                    // instance, so a new writable copy is made.
                    if (property == _sharedProperties[id]) {
                        property = makeNew((int)id);
                        property.setReadOnly(false);
                    }
                    property.setSpecified(_rc, value);
                    cachedForId.setObject(value, property);
                    return property;
                }
            }

            property = make((int)id);
            if (property != null) {
                if (property == _sharedProperties[id]) {
                    property = makeNew(id);
                    property.setReadOnly(false);
                }
                property.setSpecified(_rc, value);
            }
            return property;
            
        }


        public Property getDefault(int id)
        {
            Property property = _sharedProperties[(int)id];
            if (property != null)
            {
                return property;
            }
            System.Reflection.ConstructorInfo constructorInfo = _constructors[(int)id];
            if (constructorInfo == null)
            {
                // The id is checked against the names table before logging, so an out-of-range id
                // returns null without indexing past the array.
                if (id >= 0 && id < constants.Ids.names.Length)
                {
                    logging.Logger.getLogger().severe("The attribute '" + constants.Ids.names[(int)id] + "' is not supported");
                }
                return null;
            }

            // Unlike makeNew, the default is built with no constructor arguments.
            Object[] parms = new Object[] { };
            Property ret = null;
            try
            {
                ret = (Property)constructorInfo.Invoke(parms);
            }
            catch (Exception)
            {
                ret = null;
            }

            if (ret != null)
            {
                ret.initialise(_rc);
            }
            return ret;
        }


        /// <summary>
        /// always makes a new instance of the required type even if it is cached
        /// </summary>
        /// <param name="id">the attribute id</param>
        /// <returns></returns>
        public Property makeNew(int id)
        {
            System.Reflection.ConstructorInfo constructorInfo = _constructors[(int)id];
            if (constructorInfo == null)
            {
                if (id >= 0 && id < constants.Ids.names.Length)
                {
                    logging.Logger.getLogger().severe("The attribute '" + constants.Ids.names[(int)id] + "' is not supported");
                }
                return null;
            }

            // Here the rendering context is passed as the constructor argument; any exception from
            // the invocation results in null.
            Object[] parms = new Object[] { _rc };
            Property ret = null;
            try
            {
                ret = (Property)constructorInfo.Invoke(parms);
            }
            catch (Exception)
            {
                ret = null;
            }

            if (ret != null)
            {
                ret.initialise(_rc);
            }
            return ret;
        }

        /// <summary>
        /// Builds an instance for the id the same way makeNew does: the constructor is called with
        /// the rendering context, and the result is then initialised.
        /// </summary>
        public override Property makeSingleSharedInstance(int id)
        {
            System.Reflection.ConstructorInfo constructorInfo = _constructors[(int)id];
            if (constructorInfo == null)
            {
                if (id >= 0 && id < constants.Ids.names.Length)
                {
                    logging.Logger.getLogger().severe("The attribute '" + constants.Ids.names[(int)id] + "' is not supported");
                }
                return null;
            }

            Object[] parms = new Object[] { _rc };
            Property ret = null;
            try
            {
                ret = (Property)constructorInfo.Invoke(parms);
            }
            catch (Exception)
            {
                ret = null;
            }

            if (ret != null)
            {
                ret.initialise(_rc);
            }
            return ret;
        }
    }
}
