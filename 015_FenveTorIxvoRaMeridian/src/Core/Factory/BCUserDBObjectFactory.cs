/*
 * Turns a raw user database object into its wrapper. The abstract base keeps the owning BCUserDB
 * and the requested type, and its untyped CreateInstance goes through CreateCore to the generic
 * subclass. That subclass picks the concrete class through BCObjectFactoryHelper and constructs it
 * from the object and the holder.
 */
using System;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Factory
{
    /// <summary>
    /// Makes the user database wrappers (users, groups) of one type for their user database.
    /// </summary>
    internal abstract class BCUserDBObjectFactory : IBCObjectFactory
    {
        protected BCUserDBObjectFactory(BCUserDB holder, Type objectType)
        {
            // The holder is handed to every wrapper made, so it must be set from the start;
            // objectType is not checked.
            if (holder == null)
                throw new ArgumentNullException("holder");
            Holder = holder;
            ObjectType = objectType;
        }

        /// <summary>
        /// The user database the objects belong to.
        /// </summary>
        internal object Holder { get; private set; }

        internal Type ObjectType { get; private set; }

        public object CreateInstance(params object[] parameters)
        {
            return CreateCore(parameters);
        }

        protected abstract object CreateCore(object[] parameters);
    }

    internal class BCUserDBObjectFactory<T> : BCUserDBObjectFactory, IBCObjectFactory<T> where T : BCUserDBObject
    {
        public BCUserDBObjectFactory(BCUserDB userDB)
            : base(userDB, typeof(T))
        {
        }

        public new T CreateInstance(params object[] parameters)
        {
            // Only the first parameter counts: no parameters, an empty array or a null first entry
            // all give null, and further entries are ignored.
            object anObject = parameters == null || parameters.Length == 0 ? null : parameters[0];
            if (anObject == null)
                return null;
            Type type = BCObjectFactoryHelper.ResolveConcreteType(typeof(T), anObject, typeof(BCUserDB));
            // The raw object and the user database go to Construct in that order.
            return (T)BCObjectFactoryHelper.Construct(type, new[] { anObject, Holder });
        }

        /// <summary>
        /// Both untyped paths end in the generic CreateInstance, so callers through the base class
        /// or either interface get the same wrapper.
        /// </summary>
        protected override object CreateCore(object[] parameters)
        {
            return CreateInstance(parameters);
        }

        T IBCObjectFactory<T>.CreateInstance(object[] parameters)
        {
            return CreateInstance(parameters);
        }
    }
}
