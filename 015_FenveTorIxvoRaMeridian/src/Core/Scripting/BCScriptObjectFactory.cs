/*
 * Wraps a script object for its BCSMetadata. The first parameter is put behind a ComInterceptor
 * holding the metadata's tracer, unless it already is a transparent proxy. Then the concrete
 * wrapper class is resolved and constructed from the object and the metadata.
 */
using System;
using System.Runtime.Remoting;
using FenveTor.IxvoRa.Meridian.Scripting;

namespace FenveTor.IxvoRa.Meridian.Factory
{
    /// <summary>
    /// Makes the script object wrappers of one type for their BCSMetadata; the objects are
    /// traced by the tracer of the metadata.
    /// </summary>
    internal class BCScriptObjectFactory<T> : IBCObjectFactory<T> where T : BCScriptObject
    {
        public BCScriptObjectFactory(BCSMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException("metadata");
            Metadata = metadata;
        }

        internal BCSMetadata Metadata { get; private set; }

        public T CreateInstance(params object[] parameters)
        {
            // No parameters, or a null first one, give null.
            object anObject = parameters == null || parameters.Length == 0 ? null : parameters[0];
            if (anObject == null)
                return null;
            // A proxy is not wrapped a second time; other objects get the metadata's tracer, whose
            // DisposeObjects runs when the metadata is disposed.
            if (!RemotingServices.IsTransparentProxy(anObject))
                anObject = ComInterceptor.GetWrapper(anObject, anObject.GetType(), Metadata.ObjectTracer, true);
            Type type = BCObjectFactoryHelper.ResolveConcreteType(typeof(T), anObject, typeof(BCSMetadata));
            return (T)BCObjectFactoryHelper.Construct(type, new[] { anObject, Metadata });
        }

        object IBCObjectFactory.CreateInstance(object[] parameters)
        {
            return CreateInstance(parameters);
        }
    }
}
