using System;
using System.Collections.Generic;
using System.Linq;

namespace FenveTor.ExplorerServer.IocContainer
{
    /// <summary>
    /// The container's registrations by name and type. A later registration of the same name and
    /// type replaces the earlier one. Disposing disposes the container-held instances that are
    /// disposable.
    /// </summary>
    internal class TypeRegistry : IDisposable
    {
        private readonly Dictionary<IRegistrationKey, Registration> registrations = new Dictionary<IRegistrationKey, Registration>();
        private readonly object syncLock = new object();

        public void Add(Registration registration)
        {
            lock (this.syncLock)
            {
                this.registrations[registration.RegistrationKey] = registration;
            }
        }

        public void Remove(IRegistration ireg)
        {
            var registration = ireg as Registration;
            if (registration == null)
            {
                return;
            }

            lock (this.syncLock)
            {
                this.registrations.Remove(registration.RegistrationKey);
            }
            registration.InvalidateInstanceCache();
        }

        /// <summary>
        /// Throws KeyNotFoundException when nothing is registered under the name and type.
        /// </summary>
        public Registration Get(string name, Type type)
        {
            lock (this.syncLock)
            {
                return this.registrations[Registration.MakeKey(name, type)];
            }
        }

        public bool ContainsKey(string name, Type type)
        {
            lock (this.syncLock)
            {
                return this.registrations.ContainsKey(Registration.MakeKey(name, type));
            }
        }

        /// <summary>
        /// Every registration of the type, named or not.
        /// </summary>
        public IEnumerable<Registration> All(Type type)
        {
            lock (this.syncLock)
            {
                return this.registrations.Values.Where(r => r.ResolvesTo == type).ToList();
            }
        }

        /// <summary>
        /// Registrations under the name whose type can stand for the given one (derives from it
        /// or implements it).
        /// </summary>
        public IEnumerable<Registration> GetDerived(string name, Type type)
        {
            lock (this.syncLock)
            {
                return this.registrations.Values
                    .Where(r => r.ResolvesTo != type && type.IsAssignableFrom(r.ResolvesTo)
                                && string.Equals(r.Name ?? string.Empty, name ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                    .ToList();
            }
        }

        public void Dispose()
        {
            List<Registration> all;
            lock (this.syncLock)
            {
                all = this.registrations.Values.ToList();
                this.registrations.Clear();
            }

            foreach (var registration in all)
            {
                var disposable = registration.Instance as IDisposable;
                registration.Instance = null;
                if (disposable != null && !ReferenceEquals(disposable, this))
                {
                    disposable.Dispose();
                }
            }
        }
    }
}
