/*
 * Provides the repository administration commands: deleting a repository, listing repositories,
 * checking and discovering systems, and registering Meridian vaults. Each backend service is
 * reached through a ProxyFacade client opened in a using block, so every proxy is disposed once
 * the call finishes. Deletion checks a category-specific blocking condition, removes the system
 * from the site cache, and then unregisters it. Registration goes the other way: it registers with
 * the backend, then adds to the site cache, then resets the layout cache. Site-cache failures are
 * logged and never stop the backend operation.
 */
#region using statement

using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using static FenveTor.ExplorerServer.DaldeVik;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.LocalDtos.JsonWrapper.Repository;
using FenveTor.Hyperion.LocalDtos.Publisher;
using FenveTor.Hyperion.Supports;
using FenveTor.Logging;

#endregion

namespace FenveTor.Hyperion.Business.WebApi
{
    /// <summary>
    /// Public methods carry a JsonMethod attribute pairing a command name with the
    /// EnterprisePermission values listed beside it.
    /// </summary>
    public sealed class RepositoryApi : JsonServiceBase
    {
        [JsonMethod("DELETE_REPOSITORY", EnterprisePermission.RepositoryDelete)]
        public object DeleteRepository(int Category, string RepositoryName)
        {
            // The cast does not validate the integer, so a value matching none of the three
            // handled categories skips every branch and returns IsSuccessful false.
            DmsCategory cat = (DmsCategory)Category;
            bool success = false;
            bool hasInProdLayouts = false;
            bool hasActiveImportProcess = false;
            var uid = SecurityUtils.UserID;

            if (cat == DmsCategory.Explorer)
            {
                // Layouts in production block the whole Explorer deletion, so nothing is
                // unregistered and the result reports HasInProdLayouts true.
                hasInProdLayouts = AdminFacade.HasLayoutsInProductionForRepository(RepositoryName);

                if (!hasInProdLayouts)
                {
                    using (var daldeVik = ProxyFacade.GetDaldeVikConfigClientContract())
                    {
                        var expExplorer = daldeVik.Client.GetExplorerSpecification(RepositoryName);
                        // The site-cache entry is removed before the repository is deleted, and a
                        // cache failure is only logged so the deletion still goes ahead.
                        if (expExplorer != null) 
                        {
                            try
                            {
                                SiteCacheApi.UnregisterDms(expExplorer);
                            }
                            catch (Exception cacheErr)
                            {
                                LogFacade.WriteError("Failed to unregister " + RepositoryName + 
                                   " from site cache.", LogCategory.Exception);
                                LogFacade.WriteError(cacheErr, LogCategory.Exception);
                            }
                            
                        }
                        success = daldeVik.Client.DeleteExplorerRepository(RepositoryName, uid);
                        // When the explorer server application is running, it is restarted with
                        // true and success is set to true, replacing whatever the delete call
                        // returned.
                        if (ExplorerServer.DaldeVik.Application.IsRunning)
                        {
                            ExplorerServer.DaldeVik.Application.Restart(true);
                            success = true;
                        }
                    }
                }
            }

            if (cat == DmsCategory.Meridian)
            {
                using (var svcPackage = ProxyFacade.GetPackageImportClientContract())
                {
                    // Any import profile at all counts as an active import, so a single profile is
                    // enough to block unregistration.
                    hasActiveImportProcess = svcPackage.Client.GetImportProfiles(RepositoryName).Count > 0;
                }
                if (!hasActiveImportProcess)
                {
                    using (var bcMeridian = ProxyFacade.GetBCMeridianConfigClientContract()) 
                    {
                        // The as cast gives null when the loaded system is not a
                        // MeridianSpecification, and the site-cache step is then skipped.
                        var msSpec = bcMeridian.Client.LoadRegisteredSystem(RepositoryName, DmsCategory.Meridian) 
                            as MeridianSpecification;
                        if (msSpec != null)
                        {
                            try
                            {
                                SiteCacheApi.UnregisterDms(msSpec);
                            }
                            catch (Exception cacheErr)
                            {
                                LogFacade.WriteError("Failed to unregister " + RepositoryName + 
                                   " from site cache.", LogCategory.Exception);
                                LogFacade.WriteError(cacheErr, LogCategory.Exception);
                            }
                        }
                        // UnregisterSystem takes a list, so the single name is wrapped in a
                        // one-element list.
                        success = bcMeridian.Client.UnregisterSystem(new List<string> { RepositoryName }, uid);
                    }
                }
            }

            if (cat == DmsCategory.Meridian360)
            {
                using (var mt360Client = ProxyFacade.GetMeridian360ConfigurationContract())
                {
                    // Meridian360 has no blocking check, and the analytics configuration is
                    // refreshed after the tenancy call whether or not it succeeded.
                    success = mt360Client.Client.UnregisterTenancy(RepositoryName, uid);
                }
                using (var analytics = ProxyFacade.GetAnalyticsClientContract())
                {
                    analytics.Client.RefreshConfiguration();
                }
            }

            return new { IsSuccessful = success, HasInProdLayouts = hasInProdLayouts, 
                        HasActiveImportProcess = hasActiveImportProcess };
        }

        [JsonMethod("RESTART_EXPLORER_SERVER")]
        public void RestartExplorerServer()
        {
            if (ExplorerServer.DaldeVik.Application.IsRunning)
            {
                // Unlike the deletion path, Restart is called here without an argument, and
                // nothing happens if the application is not running.
                ExplorerServer.DaldeVik.Application.Restart();
            }
        }

        [JsonMethod("GET_SITE_REPOSITORIES", EnterprisePermission.RepositoryViewDetails)]
        public List<string> GetSiteRepositories(List<int> siteIDs)
        {
            var reposList = new List<string>();
            try
            {
                using (var bcMeridian = ProxyFacade.GetBCMeridianConfigClientContract())
                {
                    foreach (var system in bcMeridian.Client.LoadAllRegisteredSystems())
                    {
                        // Find returns 0 when no element matches, so the test is greater than
                        // zero. For example, with siteIDs {3, 5}, a system with SiteID 5 is added
                        // and one with SiteID 4 is skipped. A site ID of 0 or below can never
                        // match.
                        if (siteIDs.Find(id => id == system.SiteID) > 0)
                        {
                            reposList.Add(system.Name);
                        }
                    }
                }
            }
            catch (Exception cacheErr)
            {
                // Any failure, including a null siteIDs list, is logged and yields whatever names
                // were gathered up to that point.
                LogFacade.WriteError(cacheErr, LogCategory.Exception);
            }
            return reposList;
        }

        [JsonMethod("GET_REPOSITORY_LIST", EnterprisePermission.RepositoryDelete,EnterprisePermission.RepositoryAdd)]
        public List<JsonRepositoryDescriptor> GetAllRepositories()
        {
            // The two sources are loaded in separate try blocks, so a failure in one still returns
            // the entries from the other.
            List<JsonRepositoryDescriptor> reposList = new List<JsonRepositoryDescriptor>();

            try
            {
                var repos = AdminFacade.GetRepositories(true, true, true);
                foreach (var repo in repos)
                {
                    reposList.Add(new JsonRepositoryDescriptor(repo));
                }
            }
            catch (Exception cacheErr)
            {
                LogFacade.WriteError(cacheErr, LogCategory.Exception);
            }


            try
            {
                using (var bcMeridian = ProxyFacade.GetBCMeridianConfigClientContract())
                {
                    // Load back office vaults
                    var allRegSystems = bcMeridian.Client.LoadAllRegisteredSystems();
                    foreach (var system in allRegSystems)
                    {
                        reposList.Add(new JsonRepositoryDescriptor(system));
                    }
                }
            }
            catch (Exception cacheErr)
            {
                LogFacade.WriteError(cacheErr, LogCategory.Exception);
            }

            // Sorting by Category, then Provider, then Name merges the entries from both sources
            // into one order.
            reposList = reposList.OrderBy(p => p.Category).ThenBy(t => t.Provider).ThenBy(x => x.Name).ToList();
            return reposList;
        }

        private static String GetExplorerRootUrl()
        {
            var explorerUrl = WebContextSupports.BaseURL;

            if (explorerUrl.EndsWith("/"))
            {
                explorerUrl = explorerUrl.Substring(0, explorerUrl.Length - 1);
            }
            if (explorerUrl.Contains("localhost"))
            {
                // replacing localhost with real machine name
                explorerUrl = explorerUrl.Replace("localhost", MachineName.GetLocalMachineName(true));
            }

            return explorerUrl;
        }

        [JsonMethod("REGISTER_VAULTS", EnterprisePermission.RepositoryAdd)]
        public object RegisterMeridianVaults(List<DmsAgileSpec> vaults)
        {
            // The list built by the core method is discarded, and Status is true whenever the
            // method returns without throwing.
            RegisterMeridianVaultsCore(vaults, SecurityUtils.UserID);
            return new { Status = true };
        }

        [JsonMethod("VALIDATE_PUBLISH_JOB_SYSTEMS", EnterprisePermission.RepositoryAdd,EnterprisePermission.RepositoryDelete)]
        public object ValidatePublishJobSystems(List<DmsAgileSpec> systems)
        {
            var validlist = new List<DmsAgileSpec>();
            var invalidlist = new List<DmsAgileSpec>();
            // One management client is reused for every system, and each agile spec is converted
            // with ToWhiteBox before the online check.
            using (var mc = ProxyFacade.GetDmsManagementClientContract())
            {
                foreach (var s in systems)
                {
                    // Offline systems are not errors; they are partitioned into InvalidList
                    // alongside the online ones.
                    if (mc.Client.RepositoryIsOnline(DmsAgileSpec.ToWhiteBox(s)))
                    {
                        validlist.Add(s);
                    }
                    else
                    {
                        invalidlist.Add(s);
                    }
                }
            }

            return new { ValidList = validlist, InvalidList = invalidlist, Status = true };
        }


        [JsonMethod("PUB_DMS_MERIDIAN", EnterprisePermission.RepositoryAdd,EnterprisePermission.RepositoryDelete)]
        public DmsAgileCollection GetVaultsAligeResponse(string serverName)
        {
            var result = new DmsAgileCollection();
            try
            {
                using (var bcMeridian = ProxyFacade.GetBCMeridianConfigClientContract())
                {
                    var wallSpecs = bcMeridian.Client.GetVaultCollection(serverName);
                    foreach (var spec in wallSpecs)
                    {
                        result.Items.Add(DmsAgileSpec.ToBlackBox(spec));
                    }
                }

                if (result.Items != null && result.Items.Count > 0)
                {
                    // The server name is remembered only when at least one vault was found, so an
                    // empty server is not stored.
                    ServerCatalogConfigDto.Remember(DmsCategory.Meridian, serverName);
                }
            }
            catch (Exception err)
            {
                // On failure, the items converted before the exception remain in the result along
                // with the error flag and message.
                result.IsInvalid = true;
                result.ErrorMessage = err.Message;
                LogFacade.WriteError(err, LogCategory.Exception);
            }
            return result;
        }
        [JsonMethod("PUB_DMS_EXPLORER", EnterprisePermission.RepositoryAdd,EnterprisePermission.RepositoryDelete)]
        public DmsAgileCollection LoadExplorerRepositoriesResponse()
        {
            var result = new DmsAgileCollection();
            try
            {
                using (var daldeVik = ProxyFacade.GetDaldeVikConfigClientContract())
                {
                    var repos = daldeVik.Client.GetRepositoryCollection();
                    // A null repository collection gives an empty, valid result.
                    if (repos != null)
                    {
                        foreach (var spec in repos)
                        {
                            result.Items.Add(DmsAgileSpec.ToBlackBox(spec));
                        }
                    }
                }
            }
            catch (Exception err)
            {
                result.IsInvalid = true;
                result.ErrorMessage = err.Message;
                LogFacade.WriteError(err, LogCategory.Exception);
            }
            return result;
        }

        /// <summary>
        /// All requested vaults are looked up on the server named by the first vault's Domain. A
        /// null list skips registration, while an empty list makes vaults[0] throw.
        /// </summary>
        internal static List<MeridianSpecification> RegisterMeridianVaultsCore(List<DmsAgileSpec> vaults, int requestedByUserID)
        {
            var localist = new List<MeridianSpecification>();

            if (vaults != null)
            {
                using (var bcMeridian = ProxyFacade.GetBCMeridianConfigClientContract())
                {
                    string server = vaults[0].Domain;

                    var allvaults = bcMeridian.Client.GetVaultCollection(server);

                    foreach (var v in vaults)
                    {
                        // Names match case-insensitively, so a request for Docs matches the
                        // server's DOCS. Requested names missing from the server are silently
                        // dropped.
                        var match = allvaults.FirstOrDefault(m => string.Equals(m.Name, v.Name, StringComparison.OrdinalIgnoreCase));
                        if (match != null)
                        {
                            localist.Add(match);
                        }
                    }

                    // Only the matched specifications are registered, and RegisterSystem is called
                    // even when no names matched.
                    bcMeridian.Client.RegisterSystem(localist, requestedByUserID);
                    foreach (var localSys in localist)
                    {
                        try
                        {
                            // Each vault is added to the site cache separately, so one failure is
                            // logged and the remaining vaults are still added.
                            SiteCacheApi.RegisterDms(localSys);
                        }
                        catch (Exception cacheErr)
                        {
                            LogFacade.WriteError("Failed to register " + localSys.DataStore + 
                                " with site cache.", LogCategory.Exception);
                            LogFacade.WriteError(cacheErr, LogCategory.Exception);
                        }
                    }
                }
            }

            // The layout cache is reset on every call, including when vaults is null.
            LayoutFacade.ResetCacheItems();

            return localist;
        }
    }
}
