/*
 * Creates wrappers by reflection. ResolveConcreteType decides which wrapper class fits an object,
 * and Construct then finds and calls a constructor whose parameters accept the given arguments.
 * When nothing fits, both throw exceptions that name the argument types through TypeNameOf, which
 * looks through interceptor proxies to the object behind them.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;

namespace FenveTor.IxvoRa.Meridian.Factory
{
    /// <summary>
    /// Builds wrappers through their (mostly private) constructors.
    /// </summary>
    internal static class BCObjectFactoryHelper
    {
        /// <summary>
        /// Non-public constructors count too, so wrappers can keep their constructors private and
        /// still be built here.
        /// </summary>
        private const BindingFlags CtorFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Calls the constructor of type whose parameters take the given arguments.
        /// </summary>
        public static object Construct(Type type, object[] parameters)
        {
            // A null argument array is treated as a call with no arguments.
            if (parameters == null)
                parameters = new object[0];
            foreach (ConstructorInfo ctor in type.GetConstructors(CtorFlags))
            {
                ParameterInfo[] ps = ctor.GetParameters();
                if (ps.Length != parameters.Length)
                    continue;
                bool fits = true;
                for (int i = 0; i < ps.Length && fits; i++)
                    fits = parameters[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(parameters[i]);
                if (!fits)
                    continue;
                try
                {
                    return ctor.Invoke(parameters);
                }
                catch (TargetInvocationException ex)
                {
                    // An error thrown inside the constructor reaches the caller as its own
                    // exception rather than wrapped in TargetInvocationException.
                    throw ex.InnerException ?? ex;
                }
            }
            throw new MissingMethodException(string.Format("{0} has no constructor taking ({1}).", type.FullName,
                string.Join(", ", parameters.Select(p => p == null ? "null" : TypeNameOf(p)))));
        }

        internal static string TypeNameOf(object anObject)
        {
            if (RemotingServices.IsTransparentProxy(anObject))
            {
                // For a proxy built by ComInterceptor, the name reported is that of the target
                // object, not the proxy's.
                ComInterceptor interceptor = RemotingServices.GetRealProxy(anObject) as ComInterceptor;
                if (interceptor != null)
                    return interceptor.TargetObject.GetType().FullName;
            }
            return anObject.GetType().FullName;
        }

        /// <summary>
        /// The concrete wrapper type for an object: requested type itself, or for an abstract
        /// type the concrete subclass whose constructor takes the object, by the most specific
        /// interface.
        /// </summary>
        public static Type ResolveConcreteType(Type requested, object anObject, Type holderType)
        {
            // A type returned by BCWrapperKinds.Resolve is used before the requested type or the
            // search below is considered.
            Type special = BCWrapperKinds.Resolve(requested, anObject);
            if (special != null)
                return special;
            if (!requested.IsAbstract)
                return requested;

            Type best = null;
            Type bestParam = null;
            foreach (Type candidate in requested.Assembly.GetTypes())
            {
                if (candidate.IsAbstract || !requested.IsAssignableFrom(candidate))
                    continue;
                foreach (ConstructorInfo ctor in candidate.GetConstructors(CtorFlags))
                {
                    ParameterInfo[] ps = ctor.GetParameters();
                    // Only two-parameter constructors whose second parameter accepts the holder
                    // type qualify, matching the (object, holder) call the factories make.
                    if (ps.Length != 2 || !ps[1].ParameterType.IsAssignableFrom(holderType))
                        continue;
                    Type p = ps[0].ParameterType;
                    if (!p.IsInstanceOfType(anObject))
                        continue;
                    // Keeps the candidate whose first parameter type is strictly more derived. If
                    // A takes IBase, B takes IDerived : IBase, and the object implements IDerived,
                    // B wins in either scan order. Unrelated or equal parameter types keep the
                    // first one found.
                    if (best == null || (bestParam.IsAssignableFrom(p) && bestParam != p))
                    {
                        best = candidate;
                        bestParam = p;
                    }
                }
            }
            if (best == null)
                throw new NotSupportedException(string.Format("No wrapper of type {0} for an object of type {1}.",
                    requested.FullName, TypeNameOf(anObject)));
            return best;
        }
    }
}
