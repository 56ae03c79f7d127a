using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace FenveTor.IxvoRa.Meridian
{
    /// <summary>
    /// Tracing proxy of a COM object. Calls are forwarded to the target; the COM objects they
    /// return are wrapped in proxies of their own, kept by the same tracer, so that one
    /// DisposeObjects releases everything a unit of work reached. Failures of the COM server
    /// (COMException, SEHException) reach the caller as a MeridianException with the original as
    /// inner exception.
    /// </summary>
    public class ComInterceptor : RealProxy, IRemotingTypeInfo, IDisposable
    {
        private readonly object _target;
        private IComTracer _objectTracer;
        private bool _traced;
        private bool _released;

        private ComInterceptor(object target, Type type, IComTracer objectTracer, bool trace)
            : base(ProxiedType(type))
        {
            _target = target;
            _objectTracer = objectTracer;
            if (trace && objectTracer != null)
            {
                objectTracer.Add(this);
                _traced = true;
            }
        }

        /// <summary>
        /// A proxy stands for an interface or a MarshalByRefObject; any other class (a coclass
        /// that is not a runtime callable wrapper) is proxied as MarshalByRefObject, and casts to
        /// its interfaces go through CanCastTo.
        /// </summary>
        private static Type ProxiedType(Type type)
        {
            if (type != null && (type.IsInterface || typeof(MarshalByRefObject).IsAssignableFrom(type)))
                return type;
            return typeof(MarshalByRefObject);
        }

        /// <summary>
        /// Returns a tracing proxy of the target. With trace, the proxy itself is added to the
        /// tracer, so that DisposeObjects releases it.
        /// </summary>
        public static object GetWrapper(object target, Type type, IComTracer objectTracer, bool trace = false)
        {
            if (target == null)
                return null;
            if (RemotingServices.IsTransparentProxy(target))
                return target;
            return new ComInterceptor(target, type ?? target.GetType(), objectTracer, trace).GetTransparentProxy();
        }

        /// <summary>
        /// The raw object behind the proxy.
        /// </summary>
        public object TargetObject
        {
            get { return _target; }
        }

        public IComTracer ObjectTracer
        {
            get { return _objectTracer; }
            set
            {
                if (ReferenceEquals(value, _objectTracer))
                    return;
                if (_traced && _objectTracer != null)
                    _objectTracer.Remove(this);
                _objectTracer = value;
                if (_traced && value != null)
                    value.Add(this);
            }
        }

        string IRemotingTypeInfo.TypeName
        {
            get { return _target.GetType().FullName; }
            set { }
        }

        bool IRemotingTypeInfo.CanCastTo(Type fromType, object o)
        {
            // The proxy is disposable itself: disposing it releases the COM object.
            return fromType == typeof(IDisposable) || fromType.IsInstanceOfType(_target);
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            MethodInfo method = (MethodInfo)call.MethodBase;
            object[] args = call.Args;
            try
            {
                object result;
                if (method.DeclaringType == typeof(IDisposable))
                {
                    Dispose();
                    return new ReturnMessage(null, args, args.Length, call.LogicalCallContext, call);
                }
                if (method.DeclaringType == typeof(object) && method.Name == "GetType")
                    result = _target.GetType();
                else
                    result = InvokeTarget(method, args);

                result = Wrap(result, method.ReturnType);
                ParameterInfo[] parameters = method.GetParameters();
                for (int i = 0; i < parameters.Length && i < args.Length; i++)
                {
                    if (parameters[i].ParameterType.IsByRef)
                        args[i] = Wrap(args[i], parameters[i].ParameterType.GetElementType());
                }
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException ex)
            {
                return new ReturnMessage(Translate(ex.InnerException ?? ex), call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(Translate(ex), call);
            }
        }

        private static Exception Translate(Exception ex)
        {
            if (ex is ExternalException)
                return new MeridianException(ex.Message, ex);
            return ex;
        }

        private object InvokeTarget(MethodInfo method, object[] args)
        {
            // The server gets its own objects, not their tracing proxies, as a COM call would.
            // An omitted optional argument (Missing) reaches an object that is no COM object as
            // the parameter's default, or null where it has none.
            bool comTarget = Marshal.IsComObject(_target);
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = Unwrap(args[i]);
                if (!comTarget && args[i] == Missing.Value && i < parameters.Length && !parameters[i].HasDefaultValue)
                    args[i] = null;
            }
            if (method.DeclaringType.IsInstanceOfType(_target))
                return method.Invoke(_target, args);

            // The proxy was reached through an interface of another type library than the one the
            // target implements: the member is bound by name, as a late-bound call would be.
            Type targetType = _target.GetType();
            foreach (Type itf in new[] { targetType }.Concat(targetType.GetInterfaces()))
            {
                foreach (MethodInfo candidate in itf.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    if (candidate.Name != method.Name && !candidate.Name.EndsWith("." + method.Name))
                        continue;
                    if (candidate.GetParameters().Length != args.Length)
                        continue;
                    return candidate.Invoke(_target, args);
                }
            }
            throw new InvalidCastException(string.Format("The object of type {0} does not support {1}.{2}.",
                targetType.FullName, method.DeclaringType.FullName, method.Name));
        }

        private static object Unwrap(object value)
        {
            if (value == null || !RemotingServices.IsTransparentProxy(value))
                return value;
            ComInterceptor interceptor = RemotingServices.GetRealProxy(value) as ComInterceptor;
            return interceptor == null ? value : interceptor.TargetObject;
        }

        /// <summary>
        /// COM objects that a call hands back are wrapped with this proxy's tracer.
        /// </summary>
        private object Wrap(object value, Type declaredType)
        {
            if (value == null || RemotingServices.IsTransparentProxy(value) || !IsComObject(value, declaredType))
                return value;
            Type type = declaredType != null && declaredType.IsInterface ? declaredType : value.GetType();
            return GetWrapper(value, type, _objectTracer, true);
        }

        /// <summary>
        /// A runtime callable wrapper, or an object of the server's type library (an object
        /// that is not a value, string, array, delegate or framework type).
        /// </summary>
        internal static bool IsComObject(object value, Type declaredType)
        {
            if (Marshal.IsComObject(value))
                return true;
            Type type = value.GetType();
            if (type.IsValueType || type.IsArray || value is string || value is Delegate || value is Type
                || value is Missing || value is DBNull || value is Exception)
                return false;
            if (declaredType != null && !(declaredType.IsInterface || declaredType == typeof(object)))
                return false;
            string ns = type.Namespace ?? string.Empty;
            return ns.StartsWith("FenveTor.IxvoRa.Interop", StringComparison.Ordinal);
        }

        /// <summary>
        /// Releases the COM object once and leaves the tracer.
        /// </summary>
        public void Dispose()
        {
            if (_released)
                return;
            _released = true;
            if (_traced && _objectTracer != null)
            {
                _traced = false;
                _objectTracer.Remove(this);
            }
            if (_target != null && Marshal.IsComObject(_target))
                Marshal.ReleaseComObject(_target);
        }
    }
}
