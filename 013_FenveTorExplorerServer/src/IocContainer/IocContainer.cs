/*
 * Stores registrations in a TypeRegistry keyed by type and an optional name; each registration
 * wraps a factory delegate and a lifetime manager. Every Register overload ends in Register(name,
 * type, func), which creates a Registration, applies the default lifetime manager and adds it to
 * the registry. Type-to-type registrations get their factory from CreateInstanceDelegateFactory,
 * whose compiled constructor call resolves arguments back through this container. Resolve reads
 * the registry first. On a miss it registers an unregistered class on the fly, or maps an
 * interface to the first derived registration it finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenveTor.ExplorerServer.IocContainer
{
    public class IocContainer : IContainerFluent, IDisposable, IDependecyRegistrar, IDependencyResolver
    {
        private bool disposed;

        /// <summary>
        /// Starts null. Its current value is handed to each registration when that registration is
        /// created, so changing it later does not alter registrations that already exist.
        /// </summary>
        public ILifetimeManager DefaultLifetimeManager { get; set; }

        public IContainerFluent UsesDefaultLifetimeManagerOf(ILifetimeManager lifetimeManager)
        {
            this.DefaultLifetimeManager = lifetimeManager;
            return this;
        }

        private readonly TypeRegistry typeRegistry = new TypeRegistry();

        public IocContainer()
        {
            // The container is registered under its own type, IDependecyRegistrar and
            // IDependencyResolver, so constructors asking for any of these receive this instance.
            RegisterInstance(this);
            RegisterInstance<IDependecyRegistrar>(this);
            RegisterInstance<IDependencyResolver>(this);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The registry is disposed only on an explicit Dispose call and not from the finalizer,
        /// because other managed objects may already be finalized by then.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.typeRegistry.Dispose();
                }
            }

            // Set even when disposing is false, so a later explicit Dispose does nothing.
            this.disposed = true;
        }

        ~IocContainer()
        {
            this.Dispose(false);
        }


        #region Register

        public IRegistration Register<TType>(Func<IDependencyResolver, TType> func) where TType : class
        {
            // Wraps the typed delegate so it fits the object-returning overload.
            return this.Register(null, typeof(TType), (IDependencyResolver c) => func(c));
        }

        public IRegistration Register<TType>(string name, Func<IDependencyResolver, TType> func)
            where TType : class
        {
            return this.Register(name, typeof(TType), c => func(c));
        }

        public IRegistration Register(Type type, Func<IDependencyResolver, object> func)
        {
            return this.Register(null, type, func);
        }

        public IRegistration Register(string name, Type type, Func<IDependencyResolver, object> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            var registraion = new Registration(this, name, type, func);

            // The default manager is applied first. The RegisterInstance overloads then replace it
            // with null through the returned registration.
            registraion.WithLifetimeManager(this.DefaultLifetimeManager);

            typeRegistry.Add(registraion);

            return registraion;
        }

        public IRegistration Register<TType, TImpl>()
            where TType : class
            where TImpl : class, TType
        {
            return this.Register(typeof(TType), typeof(TImpl));
        }

        public IRegistration Register<TType, TImpl>(string name)
            where TType : class
            where TImpl : class, TType
        {
            return Register(name, typeof(TType), typeof(TImpl));
        }

        public IRegistration Register(Type tType, Type tImpl)
        {
            return Register(null, tType, tImpl);
        }

        public IRegistration Register(string name, Type tType, Type tImpl)
        {
            // The constructor delegate is compiled here, at registration. If tImpl has no public
            // constructor, the ArgumentException is thrown before anything is added.
            return this.Register(name, tType, CreateInstanceDelegateFactory.Create(tImpl));
        }

        public IRegistration RegisterInstance<TType>(TType instance) where TType : class
        {
            // The lambda captures the given instance, so this registration always returns that
            // same object.
            return this.Register(c => instance).WithLifetimeManager(null);
        }

        public IRegistration RegisterInstance<TType>(string name, TType instance) where TType : class
        {
            return this.Register(name, c => instance).WithLifetimeManager(null);
        }

        public IRegistration RegisterInstance(Type type, object instance)
        {
            return this.Register(type, c => instance).WithLifetimeManager(null);
        }

        public IRegistration RegisterInstance(string name, Type type, object instance)
        {
            return this.Register(name, type, c => instance).WithLifetimeManager(null);
        }

        #endregion


        #region Remove
        public void Remove(IRegistration ireg)
        {
            this.typeRegistry.Remove(ireg);
        }
        #endregion


        #region GetRegistration
        public IRegistration GetRegistration<TType>() where TType : class
        {
            return this.GetRegistration(null, typeof(TType));
        }

        public IRegistration GetRegistration<TType>(string name) where TType : class
        {
            return this.GetRegistration(name, typeof(TType));
        }

        public IRegistration GetRegistration(Type type)
        {
            return this.GetRegistration(null, type);
        }

        public IRegistration GetRegistration(string name, Type type)
        {
            // Resolve treats a KeyNotFoundException from this lookup as not registered.
            return this.typeRegistry.Get(name, type);
        }

        public IEnumerable<IRegistration> GetRegistrations<TType>() where TType : class
        {
            return this.GetRegistrations(typeof(TType));
        }

        public IEnumerable<IRegistration> GetRegistrations(Type type)
        {
            return this.typeRegistry.All(type).Cast<IRegistration>();
        }

        #endregion


        #region Resolve

        public TType Resolve<TType>() where TType : class
        {
            // `as` gives null instead of throwing when the resolved object is not a TType.
            return Resolve(null, typeof(TType)) as TType;
        }

        public TType Resolve<TType>(string name) where TType : class
        {
            return Resolve(name, typeof(TType)) as TType;
        }

        public object Resolve(Type type)
        {
            return Resolve(null, type);
        }

        public object Resolve(string name, Type type)
        {
            try
            {
                return typeRegistry.Get(name, type).GetInstance();
            }
            catch (KeyNotFoundException)
            {
                // Fallback for unregistered classes. Any failure while compiling, registering or
                // constructing, for example no public constructor or an unresolvable argument, is
                // turned into a bare KeyNotFoundException without the original exception.
                if (type.IsClass)
                {
                    try
                    {
                        // Registering before the first call means later lookups go through the
                        // registry and its lifetime manager; this first instance is obtained the
                        // same way.
                        var func = CreateInstanceDelegateFactory.Create(type);
                        this.Register(name, type, func);
                        return typeRegistry.Get(name, type).GetInstance();
                    }
                    catch
                    {
                        throw new KeyNotFoundException();
                    }
                }

                if (type.IsInterface)
                {
                    // Uses only the first registration that GetDerived returns for this name and
                    // interface; any others are ignored.
                    var registration = typeRegistry.GetDerived(name, type).FirstOrDefault();

                    if (registration != null)
                    {
                        var instance = registration.GetInstance();
                        // Registers the interface without a name, even when a name was requested.
                        // The delegate resolves the concrete type of the found instance, so later
                        // requests go through that type's registration and its lifetime manager.
                        this.Register(type, c => c.Resolve(instance.GetType()));
                        return instance;
                    }

                    throw new KeyNotFoundException();
                }
            }

            // Reached for types that are neither classes nor interfaces, such as structs and
            // enums.
            throw new KeyNotFoundException();
        }

        public bool CanResolve<TType>() where TType : class
        {
            return this.CanResolve(null, typeof(TType));
        }

        public bool CanResolve<TType>(string name) where TType : class
        {
            return this.CanResolve(name, typeof(TType));
        }

        public bool CanResolve(Type type)
        {
            return CanResolve(null, type);
        }

        public bool CanResolve(string name, Type type)
        {
            // Checks only the registry, so it returns false for an unregistered class that Resolve
            // could still create by registering it on the fly.
            return this.typeRegistry.ContainsKey(name, type);
        }

        public IEnumerable<TType> ResolveAll<TType>() where TType : class
        {
            return ResolveAll(typeof(TType)).Cast<TType>();
        }

        public IEnumerable<object> ResolveAll(Type type)
        {
            var registrations = this.typeRegistry.All(type);

            List<object> returnValues = new List<object>();

            foreach (var registration in registrations)
            {
                // Each instance comes through its registration's lifetime manager. The list is
                // filled at once rather than lazily.
                returnValues.Add(registration.GetInstance());
            }

            return (returnValues);
        }

        public Func<TType> LazyResolve<TType>() where TType : class
        {
            return this.LazyResolve<TType>(null);
        }

        public Func<TType> LazyResolve<TType>(string name) where TType : class
        {
            // Nothing is resolved until the returned delegate runs. Each call resolves again with
            // the captured name.
            return () => this.Resolve<TType>(name);
        }

        public Func<object> LazyResolve(Type type)
        {
            return LazyResolve(null, type);
        }

        public Func<object> LazyResolve(string name, Type type)
        {
            return () => this.Resolve(name, type);
        }

        #endregion
    }
}
