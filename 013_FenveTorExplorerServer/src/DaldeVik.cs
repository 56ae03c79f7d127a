/*
 * Holds the single process-wide server object that connects to a configuration database and lazily
 * builds an IoC container holding the logger, cache, data, business and service facades. Configure
 * only records the connection string and marks the server objects stale. The next Resolve call
 * runs EnsureServerRunning, which checks the connection and rebuilds the container under a lock.
 * Most other methods pass straight through to DAOs taken from PersistanceHelper. User profiles and
 * repository descriptors are cached in the container's CacheProvider under string keys, and
 * authentication settings are kept in a field after the first read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Preferences;
using FenveTor.EnterpriseService.Contracts.DataContracts.ResourceContents;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Data.AuditTrail;
using FenveTor.EnterpriseService.Data.ResourceContent;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Data.UserPreferences;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.Security;
using FenveTor.ExplorerServer.Business;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.Oracle.Core;
using FenveTor.ExplorerServer.Data.Sql.Core;
using FenveTor.ExplorerServer.IocContainer.LifetimeManagers;
using FenveTor.ExplorerServer.Security;
using FenveTor.ExplorerServer.Services;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.Logging;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer
{
    /// <summary>
    /// This Singleton object owns all server components.
    /// </summary>
    public class DaldeVik
    {
        #region Singleton

        /// <summary>
        /// Created by the static initializer; the private constructor below keeps this the only
        /// instance.
        /// </summary>
        private static DaldeVik _application = new DaldeVik();

        public static DaldeVik Application
        {
            get
            {
                return _application;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Sets defaults only: both union flags off, the count row limit at -1 and MRE3203 off;
        /// nothing here touches the database or the container, which are built on the first
        /// Resolve.
        /// </summary>
        private DaldeVik()
        {
            UseUnionForFullTextSelect = false;
            UseUnionForFullTextCount = false;
            RowLimitOnFullTextCount = -1;
            MRE3203 = false;
            
        }

        #endregion

        #region Properties

        public bool UseUnionForFullTextSelect { get; set; }

        public bool UseUnionForFullTextCount { get; set; }

        public int RowLimitOnFullTextCount { get; set; }

        public bool MRE3203 { get; set; }

        /// <summary>
        /// true if service is running in self-service mode
        /// </summary>
        public bool SelfServiceMode { get; set; }

        /// <summary>
        /// Read from ExplorerContext.Current on every access, so the value follows the calling
        /// context rather than any state held by this singleton.
        /// </summary>
        public EnterpriseUser User
        {
            get
            {
                return ExplorerContext.Current.User;
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Cleared by Configure when the connection string changes and set at the end of
        /// StartServerCore; EnsureServerRunning rebuilds the container whenever it is false.
        /// </summary>
        private bool _serverObjectsConstructed;

        /// <summary>
        /// Null until the first successful build; each rebuild disposes the previous instance and
        /// replaces it.
        /// </summary>
        private IocContainer.IocContainer _container;

        /// <summary>
        /// Read only when StartServerCore creates the CacheProvider, so a value set through
        /// Configure(config, disableCache) takes effect at the next rebuild, not on the running
        /// container.
        /// </summary>
        private bool _cacheDisabled;

        /// <summary>
        /// The empty connection string is what IsRunning and Restart treat as not configured;
        /// Configure changes this instance in place and never replaces it.
        /// </summary>
        private DatabaseDescriptor _configDatabase = new DatabaseDescriptor
        {
            ConnectionString = string.Empty,
            Provider = DbProviderCategory.MicrosoftSql
        };
        /// <summary>
        /// Format for cache keys; for example, user 42 gives "UID_42_PROFILE_OBJECT".
        /// </summary>
        private  const string CACHE_KEY_USER_PROFILE = "UID_{0}_PROFILE_OBJECT";

        /// <summary>
        /// Guards the build in EnsureServerRunning, so only one thread constructs the container
        /// after a reset.
        /// </summary>
        private static object _syncObject = new object();

        /// <summary>
        /// Guards changes made by Configure; it is distinct from _syncObject, so Configure does not
        /// wait on a container rebuild.
        /// </summary>
        private static object _configLock = new object();

        #endregion

        #region Config

        /// <summary>
        /// return false if the config database is not configured or the server objects have not been created.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                // True only when a non-blank connection string is set and a container has been
                // built at least once; Configure does not clear the container, so this can stay
                // true until the next rebuild.
                return !string.IsNullOrWhiteSpace(_configDatabase.ConnectionString) && _container != null;
            }
        }

        /// <summary>
        /// Restart server with new data
        /// </summary>
        public void Restart(bool force=false)
        {

            // With no connection string there is nothing to restart; the text is logged as an
            // error event and then thrown as an ApplicationException.
            if (string.IsNullOrWhiteSpace(_configDatabase.ConnectionString))
            {
                var sb = new StringBuilder();

                sb.AppendLine("Meridian Explorer Business Server failed to restart!");
                sb.AppendLine("Reason : The configured Database connection is invalid.");

                if (_configDatabase != null)
                {
                    sb.AppendFormat("Connection String : " + Environment.NewLine, _configDatabase.GetConnectionStringWithoutPassword());
                    sb.AppendFormat("The server settings have not been configurated. " + Environment.NewLine);
                }

                RECORD_SYSTEM_EVENT(sb.ToString(),true);

                throw new ApplicationException(sb.ToString());
            }

            // Without force, Restart does no more than the check above. With force, the string is
            // copied and the field blanked, so Configure sees a changed string, clears
            // _serverObjectsConstructed, and the next Resolve rebuilds every object.
            if (force)
            {
                var newConfig = new DatabaseDescriptor() { ConnectionString = _configDatabase.ConnectionString, Provider = _configDatabase.Provider };
                _configDatabase.ConnectionString = string.Empty;
                Configure(newConfig);
            }
        }

        /// <summary>
        /// Configures BC. This is responsible for connecting the server to the Config Database.
        /// Reconfiguring the server will cause the entire container get restarted.
        /// All objects are re-constrcuted
        /// </summary>
        /// <param name="config">Configuration of the BC Database</param>
        public void Configure(DatabaseDescriptor config, bool disableCache)
        {
            // Configure runs first and the cache flag is set afterwards; neither step builds the
            // container immediately.
            Configure(config);
            this._cacheDisabled = disableCache;
        }

        /// <summary>
        /// Configures BC. This is responsible for connecting the server to the Config Database.
        /// Reconfiguring the server will cause the entire container get restarted.
        /// All objects are re-constrcuted
        /// </summary>
        /// <param name="dbDescription">Configuration of the BC Database</param>
        public void Configure(DatabaseDescriptor dbDescription)
        {
            // Double-checked: the unlocked comparison skips the lock when nothing changed, and the
            // locked one stops two callers from both applying the same change. Only a different
            // connection string counts as a change, so a descriptor with the same string but
            // another Provider is ignored.
            if (_configDatabase.ConnectionString != dbDescription.ConnectionString)
            {
                lock (_configLock)
                {
                    if (_configDatabase.ConnectionString != dbDescription.ConnectionString)
                    {
                        // Marks the server stale; the old container is not disposed here but on
                        // the next EnsureServerRunning.
                        _serverObjectsConstructed = false;
                        _configDatabase.ConnectionString = dbDescription.ConnectionString;
                        _configDatabase.Provider = dbDescription.Provider;
                    }
                }
            }
        }

        /// <summary>
        /// Runs under _syncObject before any object is built. An unreachable database makes the
        /// Resolve call throw ApplicationException, leaves the old container and the flag as they
        /// were, and lets the next Resolve try again.
        /// </summary>
        private void RaiseErrorIfConnectionIsInvalid()
        {
            string errMessage = string.Empty;
            // The helper fills errMessage when the check fails, and the text is added to the
            // report below.
            bool isConnected = FenveTor.Explorer.Common.Supports.ExplorerCommonUtilities.IsActiveConnectionString(_configDatabase.Provider,_configDatabase.ConnectionString,out errMessage);

            if (!isConnected)
            {
                var sb = new StringBuilder();

                sb.AppendLine("Meridian Explorer Business Server failed to start!");
                sb.AppendLine("Reason : The database connection settings are invalid.");
                sb.AppendLine("Solution : Make sure the configuration database is available. Logon from the server (http://localhost/BCEnterprise/Config) to correct the database connection settings.");

                if (_configDatabase != null)
                {
                    // The connection string is logged with its password removed.
                    sb.AppendFormat("Connection String : {0} " + Environment.NewLine, _configDatabase.GetConnectionStringWithoutPassword());
                    sb.AppendFormat("Database Provider : {0}" + Environment.NewLine, _configDatabase.Provider.ToString());
                    sb.AppendFormat("Error Details :  {0}" + Environment.NewLine, errMessage);
                }

                RECORD_SYSTEM_EVENT(sb.ToString(), true);
                throw new ApplicationException(sb.ToString());
            }
        }
        #endregion

        #region ServerMethods

        #region InnerUsage

        /// <summary>
        /// Double-checked lock: every Resolve reads the flag cheaply, and only the first thread
        /// after a reset builds the container while the others wait and then find the flag set.
        /// </summary>
        private void EnsureServerRunning()
        {
            if (!_serverObjectsConstructed)
            {
                lock (_syncObject)
                {
                    if (!_serverObjectsConstructed)
                    {
                        RaiseErrorIfConnectionIsInvalid();
                        StartServerCore();
                    }
                }
            }
        }

        /// <summary>
        /// The build order follows the constructor dependencies: logger and cache first, then
        /// DaoFacade, BusinessFacade, and ServiceFacade, which creates all its services in its own
        /// constructor. The flag is set only at the end, so an exception partway through leaves it
        /// false and the next Resolve retries the build.
        /// </summary>
        private void StartServerCore()
        {

            if (_container != null)
            {
                // Releases the previous set of server objects before the replacement container is
                // created.
                _container.Dispose();
            }

            _container = new IocContainer.IocContainer();
            _container.UsesDefaultLifetimeManagerOf(new ContainerLifetime());

            // Register Logger
            ILogger logger = BCEvents.Log;
            _container.RegisterInstance(logger);

            // Built from _cacheDisabled as it stands at rebuild time.
            CacheProvider cacheProvider = new CacheProvider(_cacheDisabled);
            _container.RegisterInstance(cacheProvider);

            // Register Data component
            var daoFacade = new DaoFacade(cacheProvider, logger, GetFactories(logger, cacheProvider));
            // Registered as IDaoFacade, while the other instances use their inferred concrete
            // types, so callers of Resolve must ask for exactly those types.
            _container.RegisterInstance<IDaoFacade>(daoFacade);

            // Register Business component
            var businessFacade = new BusinessFacade(daoFacade, logger);
            _container.RegisterInstance(businessFacade);

            // Register Services component
            var serviceFacade = new ServiceFacade(businessFacade, logger);
            _container.RegisterInstance(serviceFacade);

            _serverObjectsConstructed = true;
        }

        /// <summary>
        /// An iterator that yields the SQL Server factory and then the Oracle factory, each sharing
        /// the same logger.
        /// </summary>
        private static IEnumerable<DaoFactory> GetFactories(ILogger logger, CacheProvider cacheProvider)
        {
            yield return new SqlDaoFactory(logger);
            yield return new OracleDaoFactory(logger);
        }
        #endregion

        /// <summary>
        /// Resets PersistanceHelper and the identity cache, then empties the CacheProvider. The
        /// Resolve call may build the container first if it is stale.
        /// </summary>
        public void ClearCache()
        {
            PersistanceHelper.Reset();

            //clear authentication cache
            BCExecutionContext.Current.ClearUserIdentityCache();

            var cacheProvider = Resolve<CacheProvider>();

            if (cacheProvider != null)
            {
                // The keys are copied to a list first, so removing entries does not change the
                // collection that is being enumerated.
                List<object> keys = new List<object>();
                foreach (object k in cacheProvider.Cache.Keys)
                {
                    keys.Add(k);
                }

                foreach (object k in keys)
                {
                    cacheProvider.Cache.Remove(k);
                }
            }
        }

        /// <summary>
        /// Checks that the server is built, then tries the container first. Otherwise it falls back
        /// to ServiceFacade.Resolve, which throws InvalidOperationException when no service
        /// implements the type. For example, CacheProvider comes from the container, while a
        /// service interface falls through to the facade.
        /// </summary>
        public TInterface Resolve<TInterface>() where TInterface : class
        {
            EnsureServerRunning();

            // Resolve from ioc container directly
            if (_container.CanResolve<TInterface>())
            {
                return _container.Resolve<TInterface>();
            }

            // Otherwise from services.
            return _container.Resolve<ServiceFacade>().Resolve<TInterface>();
        }


        /// <summary>
        /// The lookup is scoped to the DomainName from the authentication settings, in the same way
        /// as GetUserByAccountName below.
        /// </summary>
        public EnterpriseUser GetEnterpriseUserByAccountName(string accountName)
        {
            var authenticationSettings = GetAuthenticationSettings();
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUserByAccountName(accountName, authenticationSettings.DomainName);
        }


        
        public EnterpriseUser GetEnterpriseUserById(int userBCID)
        {
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(userBCID);
        }

        #region Customizing Explorer User Profile

        /// <summary>
        /// Reads through the cache: it tries the user's key, falls back to the DAO and caches only
        /// non-null results, so a user with no stored profile reaches the database on every call.
        /// </summary>
        public UserProfile GetUserProfile(int userID)
        {
            string key = string.Format(CACHE_KEY_USER_PROFILE, userID);
            CacheProvider cacheProvider = this.Resolve<CacheProvider>();

            UserProfile userProfile = cacheProvider.Get<UserProfile>(key);
            if (userProfile == null)
            {
                userProfile = PersistanceHelper.GetDao<DbUserPreferencesDao>()
                        .GetUserSettings<UserProfile>(typeof(UserProfile).Name, userID);

                if (userProfile!=null) 
                    cacheProvider.Add(key, userProfile);
            }
            return userProfile;
        }

        /// <summary>
        /// Returns true unless the DAO is consulted. That happens only when a profile is already
        /// cached under a key built from this name, or when the name contains
        /// "AUTOMATICUSERCREATION"; otherwise no database read occurs.
        /// </summary>
        public bool GetUserProfileForUserCreationSettingBoolVal(string name)
        {
            bool isSettingChk = true;
            string key = string.Format(CACHE_KEY_USER_PROFILE,name);
            CacheProvider cacheProvider = this.Resolve<CacheProvider>();

            UserProfile userUserCreationProfile = cacheProvider.Get<UserProfile>(key);
            if (userUserCreationProfile!=null || name.Contains("AUTOMATICUSERCREATION"))
            {
                isSettingChk = PersistanceHelper.GetDao<DbUserPreferencesDao>().GetUserSettingForUserCreation<UserProfile>(name);
                
                    if (userUserCreationProfile!= null) 
                        cacheProvider.Add(key, userUserCreationProfile);
            }
            return isSettingChk;
        }

        /// <summary>
        /// The cached profile is removed before saving, so the next GetUserProfile reloads it from
        /// the database. Chkgeneralstatus is saved on its own first, and then the whole profile.
        /// </summary>
        public void SaveUserProfile(UserProfile profile, EnterpriseUser user)
        {
            string key = string.Format(CACHE_KEY_USER_PROFILE, user.BCID);
            CacheProvider cacheProvider = this.Resolve<CacheProvider>();
            cacheProvider.Remove(key);

            // Calling this method just to save the general status chk value as True/False user account creation stratergy setting for general status
            PersistanceHelper.GetDao<DbUserPreferencesDao>().SaveUserSettingsForAutomaticUserCreation(typeof(UserProfile).Name, user, profile.Chkgeneralstatus);
            PersistanceHelper.GetDao<DbUserPreferencesDao>().SaveUserSettings<UserProfile>(typeof(UserProfile).Name, user, profile);


        }
        #endregion

        #region Customizing Avatar Picture
        public byte[] GetAvatar(int userID)
        {
            // The avatar is stored as an ordinary byte-array user setting under a fixed setting
            // name.
            return PersistanceHelper.GetDao<DbUserPreferencesDao>().GetUserSettings<byte[]>("AVATER", userID);
        }
        #endregion

        #region User Resources
        public byte[] GetUserResourceBytes(int id)
        {
            return PersistanceHelper.GetDao<DbResourceContentDao>().GetContent(id);
        }

        public ResourceContentDto GetUserResource(int id)
        {
            return PersistanceHelper.GetDao<DbResourceContentDao>().GetResource(id);
        }
        #endregion

        #region User Settings

        /// <summary>
        /// Used for resource settings.
        /// </summary>
        /// <param name="settingName"></param>
        /// <param name="user"></param>
        /// <param name="inputStream"></param>
        public virtual void SaveFileAsUserSetting(string settingName, EnterpriseUser user, Stream inputStream)
        {
            PersistanceHelper.GetDao<DbUserPreferencesDao>().SaveFileAsUserSetting(settingName, user, inputStream);
        }

        /// <summary>
        /// Writes a user setting to file. The Setting value must be byte array.
        /// </summary>
        /// <param name="settingName"></param>
        /// <param name="userBCID"></param>
        /// <param name="filePath"></param>
        /// <param name="removeSetting"></param>
        public virtual void WriteUserSettingToFile(string settingName, int userBCID, string filePath, bool removeSetting)
        {
            PersistanceHelper.GetDao<DbUserPreferencesDao>().WriteUserSettingToFile(settingName, userBCID, filePath, removeSetting);
        }

        /// <summary>
        /// These generic methods pass the setting name, user and value straight to the preferences
        /// DAO with no checks of their own.
        /// </summary>
        public void SaveUserSettings<TSettingsType>(string settingName, EnterpriseUser user, TSettingsType serializableObject)
        {
            PersistanceHelper.GetDao<DbUserPreferencesDao>().SaveUserSettings(settingName, user, serializableObject);
        }

        public int RemoveUserSettings<TSettingsType>(string settingName, EnterpriseUser user)
        {
            return PersistanceHelper.GetDao<DbUserPreferencesDao>().RemoveUserSettings<TSettingsType>(settingName, user);
        }

        public TSettingsType GetUserSettings<TSettingsType>(string settingName, EnterpriseUser user)
        {
            // Checked here because the DAO call reads user.BCID; the other user-setting methods
            // pass the user on unchecked.
            if (user == null)
                throw new ArgumentNullException("User");

            return PersistanceHelper.GetDao<DbUserPreferencesDao>().GetUserSettings<TSettingsType>(settingName, user.BCID);
        }
        #endregion

        #region Global Settings

        /// <summary>
        /// Global settings are saved with the acting user but read and removed by name alone.
        /// </summary>
        public void SaveGlobalSettings<TSettingsType>(string settingName, EnterpriseUser user, TSettingsType serializableObject)
        {
            PersistanceHelper.GetDao<DbUserPreferencesDao>().SaveGlobalSettings(settingName, user, serializableObject);
        }


        public TSettingsType GetGlobalSettings<TSettingsType>(string settingName)
        {
            return PersistanceHelper.GetDao<DbUserPreferencesDao>().GetGlobalSettings<TSettingsType>(settingName);
        }

        public int RemoveGlobalSettings<TSettingsType>(string settingName)
        {
            return PersistanceHelper.GetDao<DbUserPreferencesDao>().RemoveGlobalSettings<TSettingsType>(settingName);
        }

        #endregion

        #region Authenticationsettings

        /// <summary>
        /// Shared by every caller of the singleton; it is filled on the first successful read and
        /// cleared by SetAuthenticationSettings.
        /// </summary>
        private AuthenticationSettings _settings;

        /// <summary>
        /// Gets the authentication settings.
        /// </summary>
        public AuthenticationSettings GetAuthenticationSettings()
        {
            // A stored value is reused until it is cleared. When nothing is stored,
            // AuthenticationSettings.Default is returned without being cached, so the next call
            // queries the database again.
            if (_settings != null)
                return _settings;

            try
            {
                _settings = GetGlobalSettings<AuthenticationSettings>("AuthenticationSettings");

                if (_settings != null)
                    return _settings;

                return AuthenticationSettings.Default;
            }
            catch (Exception)
            {
                // Logs the failure and rethrows the original exception unchanged.
                LogFacade.WriteError("Failed to read authentication settings.", LogCategory.Service);
                throw;
            }
        }

        public void SetAuthenticationSettings(AuthenticationSettings settings, EnterpriseUser user)
        {
            try
            {
                // The field is cleared only after the save succeeds, so the next
                // GetAuthenticationSettings reads the newly stored value.
                SaveGlobalSettings("AuthenticationSettings", user, settings);
                _settings = null;
            }
            catch (Exception)
            {
                LogFacade.WriteError("Failed to read authentication settings.", LogCategory.Service);
                throw;
            }
        }


        public EnterpriseUser GetUserByAccountName(string accountName)
        {
            var authenticationSettings = GetAuthenticationSettings();
            return PersistanceHelper.GetDao<DbSecurityDao>().GetUserByAccountName(accountName, authenticationSettings.DomainName);
        }
        #endregion

        #region Users

        public int ClearAllUserSettings(EnterpriseUser user)
        {
            return PersistanceHelper.GetDao<DbUserPreferencesDao>().ClearAllSettings(false, user);
        }
        #endregion

        #region AuditTrail
        public IAuditTrail GetAuditTrail()
        {
            return PersistanceHelper.GetAuditTrail();
        }


        #region Repository

        /// <summary>
        /// Both lookups go through the cached descriptor list from ReadRepositoryDescriptors.
        /// </summary>
        internal List<RepositoryDescriptor> GetExplorerRepositories()
        {
            return ReadRepositoryDescriptors();
        }

        internal RepositoryDescriptor GetExplorerRepository(string name)
        {
            // Names are compared case-insensitively, and null is returned when no repository
            // matches.
            return ReadRepositoryDescriptors().FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        private List<RepositoryDescriptor> ReadRepositoryDescriptors()
        {
            string key = "ALL_REPOSITORY_CACHE_KEY";
            // Resolves from _container directly, without EnsureServerRunning, so the container
            // must already have been built by an earlier Resolve call.
            CacheProvider cacheProvider = _container.Resolve<CacheProvider>();
            ILogger logger = _container.Resolve<ILogger>();

            List<RepositoryDescriptor> repositoryDescriptors = cacheProvider.Get<List<RepositoryDescriptor>>(key);
            if (repositoryDescriptors == null)
            {
                repositoryDescriptors = ReadRepositoryDescriptorsNonCache(logger);
                // The list is cached as read, even when it is empty, so changes to repositories in
                // the database are not seen until this cache entry is removed, for example by
                // ClearCache.
                cacheProvider.Add(key, repositoryDescriptors);
            }

            return repositoryDescriptors;
        }
        
        private List<RepositoryDescriptor> ReadRepositoryDescriptorsNonCache(ILogger logger)
        {
            var repositories = new List<RepositoryDescriptor>();

            var result = PersistanceHelper.GetDao<DbSettingsDao>().GetAllExplorerRepositories();
            foreach (ExplorerSpecification item in result)
            {
                // Null entries are skipped. Name is trimmed, and IsInOffline is the inverse of
                // Active, so an inactive specification gives an offline descriptor.
                if (item != null)
                {
                    var specs = item as ExplorerSpecification;
                    var repositoryDescriptor = new RepositoryDescriptor
                    {
                        ConnectionString = specs.OutputConnectionString,
                        Name = specs.Name?.Trim(),
                        Provider = specs.DatabaseCategory,
                        IsInOffline = !item.Active
                    };

                    // Every descriptor gets a fresh IndexConfig, because no indexing settings are
                    // read from the specification.
                    repositoryDescriptor.DatabaseIndexingSettings = new IndexConfig();

                    repositories.Add(repositoryDescriptor);
                }
            }

            return repositories;
        }
        #endregion



        #endregion AuditTrail

        #region Internal

        /// <summary>
        /// Writes under the Common category, at ErrorMessage priority when errorMessage is true and
        /// at Messages priority otherwise.
        /// </summary>
        private void RECORD_SYSTEM_EVENT(string message, bool errorMessage=false)
        {
            BCEvents.Log.WriteLog(message, LogCategory.Common, errorMessage ? LogPriority.ErrorMessage : LogPriority.Messages);
        }

        #endregion

        #endregion Server Methods
    }
}
