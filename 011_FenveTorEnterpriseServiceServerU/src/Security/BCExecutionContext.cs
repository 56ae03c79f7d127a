using System;
using System.Collections.Concurrent;
using System.Security.Principal;
using System.ServiceModel;

using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.ServerUtility.Persistance;

namespace FenveTor.EnterpriseService.ServerUtility.Security
{
    /// <summary>
    /// The user a service call runs for: the caller's account, resolved once to its enterprise
    /// user, unless an impersonation is active on the thread.
    /// </summary>
    public sealed class BCExecutionContext
    {
        private static readonly BCExecutionContext _current = new BCExecutionContext();
        private static readonly ConcurrentDictionary<string, EnterpriseUser> _userIdentityCache = new ConcurrentDictionary<string, EnterpriseUser>(StringComparer.OrdinalIgnoreCase);

        [ThreadStatic]
        private static EnterpriseUser _impersonatedUser;

        private BCExecutionContext()
        {
        }

        public static BCExecutionContext Current
        {
            get { return _current; }
        }

        /// <summary>
        /// The impersonated user, else the enterprise user of the calling account (the process
        /// account outside a service call).
        /// </summary>
        public EnterpriseUser User
        {
            get
            {
                if (_impersonatedUser != null)
                    return _impersonatedUser;

                string accountName = GetCallerAccountName();
                EnterpriseUser user;
                if (_userIdentityCache.TryGetValue(accountName, out user))
                    return user;

                user = PersistanceHelper.GetDao<DbSecurityDao>().EnsureUserExistsByName(accountName);
                if (user != null)
                    _userIdentityCache[accountName] = user;
                return user;
            }
        }

        /// <summary>
        /// Forgets the resolved users, so changed user records are read again.
        /// </summary>
        public void ClearUserIdentityCache()
        {
            _userIdentityCache.Clear();
        }

        /// <summary>
        /// Runs the current thread as the given user until the result is disposed.
        /// </summary>
        public IDisposable Impersonate(EnterpriseUser user)
        {
            var scope = new ImpersonationScope(_impersonatedUser);
            _impersonatedUser = user;
            return scope;
        }

        internal static string GetCallerAccountName()
        {
            var securityContext = ServiceSecurityContext.Current;
            if (securityContext != null && !securityContext.IsAnonymous && securityContext.PrimaryIdentity != null)
                return securityContext.PrimaryIdentity.Name;

            return WindowsIdentity.GetCurrent().Name;
        }

        private sealed class ImpersonationScope : IDisposable
        {
            private readonly EnterpriseUser _previousUser;
            private bool _disposed;

            public ImpersonationScope(EnterpriseUser previousUser)
            {
                _previousUser = previousUser;
            }

            public void Dispose()
            {
                if (_disposed)
                    return;
                _disposed = true;
                _impersonatedUser = _previousUser;
            }
        }
    }
}
