/*
 * Three kinds of factory turn a COM object into its wrapper. The repository factory gives a raw
 * object a tracing proxy from the repository's tracer, resolves the concrete wrapper under T, and
 * constructs it with the object and the repository. The holdee factory does the same without
 * tracing and resolves under the type given to its constructor. The generic factory passes its
 * arguments straight to a constructor of T. In each abstract base, the untyped CreateInstance goes
 * through CreateCore, which the generic subclass routes to its typed CreateInstance, so both
 * interfaces give the same result.
 */
using System;
using System.Runtime.Remoting;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Factory
{
    /// <summary>
    /// Makes the repository wrappers of one type; the objects are traced by the repository's tracer.
    /// </summary>
    internal abstract class BCRepositoryObjectFactory : IBCObjectFactory
    {
        protected BCRepositoryObjectFactory(BCRepository repository, Type objectType)
        {
            // Every wrapper built here receives this repository, so it is required up front.
            if (repository == null)
                throw new ArgumentNullException("repository");
            Repository = repository;
            ObjectType = objectType;
        }

        internal BCRepository Repository { get; private set; }

        internal Type ObjectType { get; private set; }

        public object CreateInstance(params object[] parameters)
        {
            return CreateCore(parameters);
        }

        protected abstract object CreateCore(object[] parameters);

        /// <summary>
        /// A raw COM object gets a tracing proxy of the repository's tracer.
        /// </summary>
        protected object Traced(object anObject)
        {
            // Null, and objects that are already transparent proxies, are returned as they are, so
            // a proxy does not get wrapped in a second one.
            if (anObject == null || RemotingServices.IsTransparentProxy(anObject))
                return anObject;
            return ComInterceptor.GetWrapper(anObject, anObject.GetType(), Repository.ObjectTracer, true);
        }
    }

    internal class BCRepositoryObjectFactory<T> : BCRepositoryObjectFactory, IBCObjectFactory<T>
        where T : BCRepositoryObject
    {
        public BCRepositoryObjectFactory(BCRepository repository)
            : base(repository, typeof(T))
        {
        }

        /// <summary>
        /// parameters[0] is the COM object to wrap; null gives null.
        /// </summary>
        public new T CreateInstance(params object[] parameters)
        {
            // Only the first argument is used and any others are ignored; a null or empty array
            // gives null.
            object anObject = Traced(parameters == null || parameters.Length == 0 ? null : parameters[0]);
            if (anObject == null)
                return null;
            // Passing typeof(BCRepository) as holder limits candidates to constructors whose
            // second parameter accepts the repository.
            Type type = BCObjectFactoryHelper.ResolveConcreteType(typeof(T), anObject, typeof(BCRepository));
            // The constructor receives the traced object, not the raw one, followed by the
            // repository.
            return (T)BCObjectFactoryHelper.Construct(type, new[] { anObject, Repository });
        }

        protected override object CreateCore(object[] parameters)
        {
            return CreateInstance(parameters);
        }

        T IBCObjectFactory<T>.CreateInstance(object[] parameters)
        {
            return CreateInstance(parameters);
        }
    }

    /// <summary>
    /// Makes the wrappers held by the repository that are no repository objects (property
    /// collections, query results, enclosures).
    /// </summary>
    internal abstract class BCHoldeeObjectFactory : IBCObjectFactory
    {
        protected BCHoldeeObjectFactory(BCRepository repository, Type objectType)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");
            Repository = repository;
            ObjectType = objectType;
        }

        internal BCRepository Repository { get; private set; }

        internal Type ObjectType { get; private set; }

        public object CreateInstance(params object[] parameters)
        {
            return CreateCore(parameters);
        }

        protected abstract object CreateCore(object[] parameters);
    }

    internal class BCHoldeeObjectFactory<T> : BCHoldeeObjectFactory, IBCObjectFactory<T>
        where T : DisposableObject
    {
        public BCHoldeeObjectFactory(BCRepository repository, Type objectType)
            : base(repository, objectType)
        {
        }

        public new T CreateInstance(params object[] parameters)
        {
            // Unlike the repository factory, the object is wrapped as given, without a tracing
            // proxy.
            object anObject = parameters == null || parameters.Length == 0 ? null : parameters[0];
            if (anObject == null)
                return null;
            // The type is resolved under ObjectType from the constructor rather than T; if the
            // built wrapper is not a T, the cast below throws InvalidCastException.
            Type type = BCObjectFactoryHelper.ResolveConcreteType(ObjectType, anObject, typeof(BCRepository));
            return (T)BCObjectFactoryHelper.Construct(type, new[] { anObject, Repository });
        }

        protected override object CreateCore(object[] parameters)
        {
            return CreateInstance(parameters);
        }

        T IBCObjectFactory<T>.CreateInstance(object[] parameters)
        {
            return CreateInstance(parameters);
        }
    }

    /// <summary>
    /// Makes wrappers that need nothing but their constructor arguments.
    /// </summary>
    internal class BCGenericObjectFactory<T> : IBCObjectFactory<T> where T : DisposableObject
    {
        public T CreateInstance(params object[] parameters)
        {
            // The whole array goes to Construct, so a null array selects a parameterless
            // constructor and no match throws MissingMethodException.
            return (T)BCObjectFactoryHelper.Construct(typeof(T), parameters);
        }

        /// <summary>
        /// Lets this factory be used through the untyped interface with the same result.
        /// </summary>
        object IBCObjectFactory.CreateInstance(object[] parameters)
        {
            return CreateInstance(parameters);
        }
    }
}
