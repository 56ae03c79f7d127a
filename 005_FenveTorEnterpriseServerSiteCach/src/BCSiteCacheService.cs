/*
 * Keeps the registry of site cache servers in one global settings record, which is read and
 * written through the user preferences data access object under a fixed key. Registration,
 * unregistration and health updates each load the record, change its server list and save it back
 * while holding a lock on a static object, so these edits do not interleave within one process.
 * Reads go through AllKnownSiteCacheServers, which filters the stored list by availability and
 * active user and records whether polling is disabled. Each write clears the cached address list
 * so that the next read reloads it, and failures are rethrown wrapped with a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Data;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Data.UserPreferences;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.SiteCache.Models;
using FenveTor.SiteCache.Models.Administration;
using FenveTor.SiteCache.Models.Services;

namespace FenveTor.EnterpriseServer.SiteCache.Services
{
    /// <summary>
    /// A new instance serves each call, so the instance fields start unset on every call; the lock
    /// object is static so that it is shared across those instances.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class BCSiteCacheService : EnterpriseServiceBase, IBCSiteCacheService
    {
        /// <summary>
        /// Key of the single global settings record that holds the server list and the polling
        /// flag.
        /// </summary>
        private const string SITECACHE_GLOBALSETTINGS = "SiteCacheSettings";
        private static readonly object SyncObj = new object();

        #region SiteCache Servers' Settings
        /// <summary>
        /// Set by AllKnownSiteCacheServers from the stored record and read by
        /// GetActiveSiteCacheServers right after that call.
        /// </summary>
        private bool _pollingDisabled;
        /// <summary>
        /// Last filtered address list; every write sets it to null so that the next read loads from
        /// storage.
        /// </summary>
        private List<string> _allKnownSiteCacheServers;

        public void UpdateSiteCacheHealthStatus(IList<ScHelthStatus> scServersHealthStatus, bool pollingDisabled)
        {
            if (scServersHealthStatus != null)
            {
                try
                {
                    lock (SyncObj)
                    {
                        var dao = PersistanceHelper.GetDao<DbUserPreferencesDao>();
                        var scSettings = dao.GetGlobalSettings<DbSiteCacheSettingsDto>(SITECACHE_GLOBALSETTINGS);
                        scSettings = scSettings ?? new DbSiteCacheSettingsDto();
                        scSettings.SiteCacheServers = scSettings.SiteCacheServers ?? new List<DbSiteCacheDto>();
                        // Stored inverted: pollingDisabled true is saved as PollingEnabled false.
                        scSettings.PollingEnabled = !pollingDisabled;

                        foreach (var scData in scSettings.SiteCacheServers)
                        {
                            var healthStatus = scServersHealthStatus.FirstOrDefault(scHS => string.Equals(scHS.ServerUri, scData.Address, StringComparison.OrdinalIgnoreCase));
                            if (healthStatus != null)
                            {
                                scData.Unavailable = healthStatus.Unavailable;
                                scData.ActiveUsers = healthStatus.ActiveUsers;
                            }
                        }

                        // With no registered servers nothing is saved, so the polling flag change
                        // is not persisted either.
                        if (scSettings.SiteCacheServers.Count > 0)
                        {
                            // No user is passed here, unlike in the register and unregister paths.
                            dao.SaveGlobalSettings(SITECACHE_GLOBALSETTINGS, null, scSettings);
                        }

                        _allKnownSiteCacheServers = null;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Failed to update sitecache servers healthy status.", ex);
                }
            }
        }
       
        public void RegisterSiteCacheServer(RegisteredSiteCacheServer siteCacheServer, EnterpriseUser user)
        {
            if (siteCacheServer == null)
            {
                throw new ArgumentNullException("siteCacheServer");
            }

            try
            {
                lock (SyncObj)
                {
                    var dao = PersistanceHelper.GetDao<DbUserPreferencesDao>();
                    var scSettings = dao.GetGlobalSettings<DbSiteCacheSettingsDto>(SITECACHE_GLOBALSETTINGS);
                    scSettings = scSettings ?? new DbSiteCacheSettingsDto();
                    scSettings.SiteCacheServers = scSettings.SiteCacheServers ?? new List<DbSiteCacheDto>();
                    // Removing any entry with the same address, ignoring case, before adding keeps
                    // one entry per address. Re-registering also resets that server's Unavailable
                    // and ActiveUsers to the new object's defaults.
                    scSettings.SiteCacheServers.RemoveAll(p => p.Address.Equals(siteCacheServer.Address, StringComparison.OrdinalIgnoreCase));
                    scSettings.SiteCacheServers.Add(new DbSiteCacheDto() { Address = siteCacheServer.Address });
                    dao.SaveGlobalSettings(SITECACHE_GLOBALSETTINGS, user, scSettings);

                    _allKnownSiteCacheServers = null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to update sitecache settings.", ex);
            }
        }

        public void UnregisterSiteCacheServer(string siteCacheServerUrl, EnterpriseUser user)
        {
            try
            {
                lock (SyncObj)
                {
                    var dao = PersistanceHelper.GetDao<DbUserPreferencesDao>();
                    var scSettings = dao.GetGlobalSettings<DbSiteCacheSettingsDto>(SITECACHE_GLOBALSETTINGS);
                    // If the record or its list is missing, the null-conditional calls skip the
                    // removal, and the record is still passed to save as loaded.
                    scSettings?.SiteCacheServers?.RemoveAll(p => p.Address.Equals(siteCacheServerUrl, StringComparison.OrdinalIgnoreCase));
                    dao.SaveGlobalSettings(SITECACHE_GLOBALSETTINGS, user, scSettings);

                    _allKnownSiteCacheServers = null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to update sitecache settings.", ex);
            }
        }

        public List<string> GetRegisteredSiteCacheServers(bool availableOnly)
        {
            return AllKnownSiteCacheServers(availableOnly);
        }

        /// <summary>
        /// The polling flag must be read after this call, because AllKnownSiteCacheServers sets it
        /// while loading.
        /// </summary>
        public List<string> GetActiveSiteCacheServers(string activeUser, out bool pollingDisabled)
        {
            var scServers = AllKnownSiteCacheServers(true, activeUser);
            pollingDisabled = _pollingDisabled;
            return scServers;
        }

        public List<DmsSpecification> GetRegisteredSystems()
        {
            return PersistanceHelper.GetDao<DbSettingsDao>().GetAllRegisteredSystems();
        }

        /// <summary>
        /// Builds the address list from the stored record. When availableOnly is set it skips
        /// unavailable servers, and when activeUser is non-empty it skips servers whose ActiveUsers
        /// lack the trimmed name, compared ignoring case. Example: A is unavailable and B is
        /// available with users ["bob"]; availableOnly with " Bob " gives [B].
        /// </summary>
        private List<string> AllKnownSiteCacheServers(bool availableOnly = false, string activeUser = null)
        {
            if (_allKnownSiteCacheServers != null)
            {
                return _allKnownSiteCacheServers;
            }

            try
            {
                lock (SyncObj)
                {
                    var scServers = new List<string>();

                    var scSettings = PersistanceHelper.GetDao<DbUserPreferencesDao>().GetGlobalSettings<DbSiteCacheSettingsDto>(SITECACHE_GLOBALSETTINGS);
                    var scServersData = scSettings?.SiteCacheServers;

                    if (scSettings != null)
                    {
                        _pollingDisabled = ! (scSettings.PollingEnabled);
                        // When polling is disabled both filters are dropped, so the example above
                        // returns [A, B].
                        if (_pollingDisabled)
                        {
                            availableOnly = false;
                            activeUser = null;
                        }
                    }

                    if (scServersData != null)
                    {
                        foreach (var scData in scServersData ?? Enumerable.Empty<DbSiteCacheDto>())
                        {
                            if (availableOnly && scData.Unavailable)
                            {
                                continue;
                            }

                            if (!string.IsNullOrEmpty(activeUser))
                            {
                                if(scData.ActiveUsers.FindIndex(au => au.Equals(activeUser.Trim(), StringComparison.InvariantCultureIgnoreCase)) < 0)
                                    continue;
                            }

                            scServers.Add(scData.Address);
                        }
                    }

                    _allKnownSiteCacheServers = scServers;
                    return _allKnownSiteCacheServers;
                }
            }
            catch (Exception ex)
            {
                // Any error, including one from the data access object, is wrapped with a message
                // and kept as the inner exception.
                throw new Exception("Failed to load sitecache settings.", ex);
            }

        }
        #endregion SiteCache Servers' Settings
    }
}
