using System;

namespace FenveTor.ExplorerServer.IocContainer
{
    /// <summary>
    /// One entry of the container: the type asked for, an optional name, the delegate that builds
    /// the instance and the lifetime manager that decides when a new one is built. Without a
    /// lifetime manager every resolve calls the delegate.
    /// </summary>
    public class Registration : IRegistration
    {
        private readonly IocContainer container;
        private readonly Func<IDependencyResolver, object> factory;
        private ILifetimeManager lifetimeManager;
        private readonly object syncLock = new object();

        internal object Instance;

        public Registration(IocContainer container, string name, Type type, Func<IDependencyResolver, object> factory)
        {
            this.container = container;
            this.factory = factory;
            this.Name = name;
            this.ResolvesTo = type;
            this.Key = "Registration:" + Guid.NewGuid().ToString();
            this.RegistrationKey = MakeKey(name, type);
        }

        public string Name { get; private set; }

        public string Key { get; private set; }

        public Type ResolvesTo { get; private set; }

        internal IRegistrationKey RegistrationKey { get; private set; }

        internal static IRegistrationKey MakeKey(string name, Type type)
        {
            return name == null ? (IRegistrationKey)new UnNamedRegistrationKey(type) : new NamedRegistrationKey(name, type);
        }

        public IRegistration WithLifetimeManager(ILifetimeManager manager)
        {
            this.lifetimeManager = manager;
            return this;
        }

        public void InvalidateInstanceCache()
        {
            if (this.lifetimeManager != null)
            {
                this.lifetimeManager.InvalidateInstanceCache(this);
            }
        }

        public object CreateInstance()
        {
            return this.factory(this.container);
        }

        public object GetInstance()
        {
            return this.lifetimeManager != null ? this.lifetimeManager.GetInstance(this) : this.CreateInstance();
        }

        /// <summary>
        /// The instance kept for the container's lifetime; built on first use.
        /// </summary>
        internal object GetCachedInstance()
        {
            if (this.Instance == null)
            {
                lock (this.syncLock)
                {
                    if (this.Instance == null)
                    {
                        this.Instance = this.CreateInstance();
                    }
                }
            }

            return this.Instance;
        }
    }
}
