/*
 * Holds per-call Explorer state: an instance is kept in the remoting CallContext under a fixed
 * slot and is created lazily the first time Current is read. The user comes from
 * BCExecutionContext. Group memberships and global permissions are read from the cache, and on a
 * miss they are loaded through the security DAO and the user management manager; results go into
 * the cache only while an HttpContext exists. GlobalPermissions depends on Groups and
 * ExplorerUserID, and Groups depends on ESGroups, so Repository must be set before Groups or
 * GlobalPermissions is read, because its Name is part of their cache keys. Explicitly granted
 * permissions live on the instance and are added to every GlobalPermissions result until they are
 * cleared.
 */
using System;
using System.Collections.Generic;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.Security;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.ExplorerServer.Business;
using FenveTor.ExplorerServer.Business.Security;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.Logging;
using DaldeVik = global::FenveTor.ExplorerServer.DaldeVik;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Linq;

namespace FenveTor.ExplorerServer.Security
{
    /// <summary>
    ///     Explorer specific properties
    /// </summary>
    internal sealed class ExplorerContext
    {
        #region Constructors

        /// <summary>
        /// Private, so instances are only created through Current, which also stores them in the
        /// call context.
        /// </summary>
        private ExplorerContext()
        {
            _auditManager = new AuditTrailManager();
            _explicitelyGrantedPermissions = new List<ItemPermission>();
        }

        #endregion Constructors

        #region Properties

        internal static ExplorerContext Current
        {
            get
            {
                // The instance is stored in CallContext rather than in a static, so each logical
                // call sees its own context, permissions and audit manager.
                var ctx = System.Runtime.Remoting.Messaging.CallContext.GetData(EXPLOER_CONTEXT_THREAD_SLOT_NAME) as ExplorerContext;
                if(ctx == null)
                {
                    // Double-checked creation: the lock is static and shared by every call, so the
                    // slot is read again under the lock before a new instance is stored.
                    lock(_syncObject)
                    {
                        ctx = System.Runtime.Remoting.Messaging.CallContext.GetData(EXPLOER_CONTEXT_THREAD_SLOT_NAME) as ExplorerContext;
                        if (ctx == null)
                        {
                            ctx = new ExplorerContext();
                            System.Runtime.Remoting.Messaging.CallContext.SetData(EXPLOER_CONTEXT_THREAD_SLOT_NAME, ctx);
                        }   
                    }
                }

                return ctx;
            }
        }

        internal AuditTrailManager Audits
        {
            get { return _auditManager; }
        }

        internal RepositoryDescriptor Repository { get; set; }

        internal EnterpriseUser User
        {
            get { return BCExecutionContext.Current.User; }
        }

        /// <summary>
        /// Nothing is cached here: each read calls EnsureExplorerUserExists for the current user
        /// and returns the explorer user ID it yields.
        /// </summary>
        internal int ExplorerUserID
        {
            get { return DaldeVik.Application.Resolve<BusinessFacade>().Resolve<IUserManagementManager>().EnsureExplorerUserExists(User); }
        }

        /// <summary>
        /// Returns null when the target is already the current user, so a caller's using block does
        /// nothing; a BCID of zero or less is rejected. The explorer user record is ensured before
        /// switching identity.
        /// </summary>
        public IDisposable Impersonate(EnterpriseUser user)
        {
            if (user == null) throw new ArgumentNullException("user");
            if (user.BCID <= 0) throw new InvalidOperationException(string.Format("System can't impersonate to user '{0}'.", user.Name));
            if (BCExecutionContext.Current.User.BCID == user.BCID) return null;

            DaldeVik.Application.Resolve<BusinessFacade>().Resolve<IUserManagementManager>().EnsureExplorerUserExists(user);

            return BCExecutionContext.Current.Impersonate(user);
        }

        internal CacheProvider Cache
        {
            get { return DaldeVik.Application.Resolve<CacheProvider>(); }
        }

        /// <summary>
        /// Entries are appended without removing duplicates and stay in place until
        /// ClearExtendedPermissionsOnCurrentContext is called.
        /// </summary>
        internal void GrantExtendedPermissionsOnCurrentContext(ItemPermission permissions)
        {
            _explicitelyGrantedPermissions.Add(permissions);
        }

        internal void ClearExtendedPermissionsOnCurrentContext()
        {
            _explicitelyGrantedPermissions.Clear();
        }

        /// <summary>
        /// Builds the full list through GlobalPermissions on each call, so this includes the cache
        /// lookup and any explicitly granted permissions.
        /// </summary>
        internal bool HasGlobalPermission(ItemPermission permission)
        {
            return GlobalPermissions.Contains(permission);
        }

        internal List<ItemPermission> GlobalPermissions
        {
            get
            {
                // For example, BCID 42 and repository "Main" give the key
                // "UID_42_GBL_PERMISSIONS_Main", so each repository is cached separately.
                string cachekey = string.Format(CACHE_KEY_GLOBAL_PERMISSIONS, User.BCID, Repository.Name);
                Func<List<ItemPermission>> realimplementation = () => { return DaldeVik.Application.Resolve<BusinessFacade>().Resolve<ISecurityManager>().GetGlobalPermissions(Groups.Select(g => g.ID).ToList(), ExplorerUserID); };
                var permissions = Cache.Get<List<ItemPermission>>(cachekey);

                if (permissions == null)
                {
                    permissions = realimplementation();
                    // Outside a web request nothing is cached, so every read calls the security
                    // manager again.
                    if(HttpContext.Current != null)
                        Cache.Add(cachekey, permissions);
                }
                
                // The list is copied before AddRange so the explicitly granted permissions never
                // reach the cached list. A null result becomes an empty list.
                if (permissions == null) permissions = new List<ItemPermission>();
                else permissions = new List<ItemPermission>(permissions);

                //These are explicitely granted (e.g web service calls)
                permissions.AddRange(_explicitelyGrantedPermissions);

                return permissions;
            }
        }

        /// <summary>
        /// True when the Windows identity of the process and the thread principal have the same
        /// name, ignoring case.
        /// </summary>
        internal static bool CallerIsServiceAccount
        {
            get
            {
                var serviceIdentity = WindowsIdentity.GetCurrent();
                var currentIdentity = Thread.CurrentPrincipal.Identity;
                return serviceIdentity.Name.Equals(currentIdentity.Name, StringComparison.OrdinalIgnoreCase);
            }
        }

        internal List<EnterpriseUserGroup> ESGroups
        {
            get
            {
                // The key holds only the user ID, for example "UID_42_BELONGS_TO_ES_", so
                // enterprise groups are shared by all repositories.
                string cachekey = string.Format(CACHE_KEY_ES_USER_GROUPS, User.BCID);
                Func<List<EnterpriseUserGroup>> realimplementation = () =>
                {
                    var g = new List<EnterpriseUserGroup>();

                    try
                    {
                        // A DAO failure is logged and the empty list is returned. Inside a web
                        // request that empty list is cached like a real result.
                        g = PersistanceHelper.GetDao<DbSecurityDao>().GetGroupsForUser(User.BCID, true);
                    }
                    catch (Exception exc)
                    {
                        LogFacade.WriteError(string.Format("Failed to retrieve group membership for {0}. {1}", User.Name, exc));
                    }

                    return g;
                };
                var groups = Cache.Get<List<EnterpriseUserGroup>>(cachekey);
                if (groups == null)
                {
                    groups = realimplementation();
                    if (HttpContext.Current != null)
                        Cache.Add(cachekey, groups);
                }

                // A shallow copy is returned, so callers can change the list without changing the
                // cached one.
                return groups.Select(p => p).ToList();
            }
        }

        internal List<DbExplorerUserGroup> Groups
        {
            get
            {
                string cachekey = string.Format(CACHE_KEY_EXP_USER_GROUPS, User.BCID, Repository.Name);
                Func<List<DbExplorerUserGroup>> realimplementation = () =>
                {
                    // Maps the user's enterprise groups to explorer groups. This reads ESGroups,
                    // which may itself hit the cache or the DAO.
                    return DaldeVik.Application.Resolve<BusinessFacade>().Resolve<IUserManagementManager>().GetExplorerUserGroups(ESGroups);
                };

                var groups = Cache.Get<List<DbExplorerUserGroup>>(cachekey);
                if (groups == null)
                {
                    groups = realimplementation();
                    if (HttpContext.Current != null)
                        Cache.Add(cachekey, groups);
                }

                return groups.Select(p => p).ToList();
            }
        }

        internal DbExplorerUserGroup Everyone
        {
            get
            {
                // Not cached: every read loads the groups from the DAO and asks the manager to map
                // them.
                var groups = PersistanceHelper.GetDao<DbSecurityDao>().GetGroups(0, int.MaxValue, null).Items;
                var mgr = DaldeVik.Application.Resolve<BusinessFacade>().Resolve<IUserManagementManager>();

                if (groups != null)
                {
                    // Takes the first group flagged Everyone and returns the first explorer group
                    // mapped from it.
                    var everyone = groups.FirstOrDefault(p => p.Everyone);
                    var explorergroups = mgr.GetExplorerUserGroups(new List<EnterpriseUserGroup>() { everyone });
                    if (explorergroups != null && explorergroups.Count > 0)
                        return explorergroups[0];
                }

                // Reached when the DAO gives no groups or no explorer group is mapped.
                throw new InvalidOperationException("System failed to load Everyone group from Explorer Repository.");
            }
        }

        #endregion Properties

        #region Privates

        private const string CACHE_KEY_ES_USER_GROUPS = "UID_{0}_BELONGS_TO_ES_";
        private const string CACHE_KEY_EXP_USER_GROUPS = "UID_{0}_BELONGS_TO_EXP_{1}";
        private const string CACHE_KEY_GLOBAL_PERMISSIONS = "UID_{0}_GBL_PERMISSIONS_{1}";

        private const string EXPLOER_CONTEXT_THREAD_SLOT_NAME = "EXP_CONTEXT_THREAD_SLOT_NAME";
        
        private AuditTrailManager _auditManager;
        private List<ItemPermission> _explicitelyGrantedPermissions;

        #endregion Privates

        
        /// <summary>
        /// Static, so it is shared by every context on every thread. It guards only the creation of
        /// a context in Current.
        /// </summary>
        static object _syncObject = new object();
    }
}
