/*
 * Wraps the FenveTor.ExplorerServer.DaldeVik application in a lazily created singleton, so callers
 * reach repositories, document types, property definitions and publish operations through one
 * object. Creating the instance first tries to configure that application from a stored
 * DbConnectionConfig. After that, each method resolves a service from the application and passes
 * the repository name on. The only shared state is the single instance, so the configuration
 * attempt in the constructor runs once per successfully created instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Services.Administration;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.ExplorerServer.Services.Import;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.Supports;
using FenveTor.Afx.Extensions.AppConfiguration;

namespace FenveTor.MeridianToExplorer.Explorer.ExplorerServer
{
    public class DaldeVikServer
    {
        #region singleton

        /// <summary>
        /// Set on the first read of Instance and kept for the life of the process.
        /// </summary>
        private static DaldeVikServer _instance;
        private DaldeVikServer()
        {
            // The boolean result is ignored, so an instance is created even when no configuration
            // exists or the connection is inactive. An exception from Configure escapes the
            // constructor and leaves _instance null, so the next read of Instance tries again.
            TryBLConfig();
        }

        public static DaldeVikServer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DaldeVikServer();
                }

                return _instance;
            }
        }

        #endregion singleton

        

        /// <summary>
        /// Static, so callers can reach the application object without creating the singleton and
        /// without triggering the configuration attempt.
        /// </summary>
        public static FenveTor.ExplorerServer.DaldeVik ExplorerServer
        {
            get
            {
                return FenveTor.ExplorerServer.DaldeVik.Application;
            }
        }

        #region Methods

       
        /// <summary>
        /// Returns true only when a DbConnectionConfig exists, its provider and connection string
        /// pass the active-connection check, and Configure completes. A missing configuration or an
        /// inactive connection returns false, and the check's error message is discarded. An
        /// exception from Configure is rethrown unchanged.
        /// </summary>
        internal static bool TryBLConfig()
        {
            bool success = false;
            if (AppConfigManager.HasConfiguration<DbConnectionConfig>(null))
            {
                var conConfig = AppConfigManager.GetConfiguration<DbConnectionConfig>(null);
                string errorMessage = string.Empty;
                if (ExplorerCommonUtilities.IsActiveConnectionString(conConfig.Provider, conConfig.ConnectionString, out errorMessage))
                {
                    try
                    {
                        FenveTor.ExplorerServer.DaldeVik.Application.Configure(new DatabaseDescriptor
                        {
                            ConnectionString = conConfig.ConnectionString,
                            Provider = conConfig.Provider
                        });
                        success = true;
                    }
                    catch (Exception)
                    {
                        throw;
                    }                    
                }
            }
            return success;
        }

        public RepositoryDescriptor GetRepository(string repositoryName)
        {
            // Names are matched ignoring case, so "Main" finds a repository named "main". If
            // several names differ only in case, the first one returned wins.
            var repo = FenveTor.ExplorerServer.DaldeVik.Application.Resolve<IServerAdministrationService>().GetRepositories(true, true)
                .FirstOrDefault(r => r.Name.Equals(repositoryName, StringComparison.OrdinalIgnoreCase));
            if (repo == null)
            {
                throw new Exception($"Repository '{repositoryName}' was not found.");
            }

            // Offline or unavailable repositories are rejected with an exception instead of being
            // returned.
            if (repo.IsInOffline || (repo as DatabaseDescriptor).IsUnavailable)
            {
                throw new Exception($"Repository '{repositoryName}' is not available.");
            }

            return repo;
        }      

        public List<DocumentType> GetDocumentTypes(string repositoryName)
            => FenveTor.ExplorerServer.DaldeVik.Application.Resolve<IPublishService>().GetAllDocumentTypes(repositoryName);

        public List<DbPropertyDefinition> GetAllDbPropertyDefinitions(string repositoryName, BusinessObjectCategory category)
        {
            var service = FenveTor.ExplorerServer.DaldeVik.Application.Resolve<IExplorerConfigurationService>();

            List<PropertyDefinition> pds = null;
            // Each category check is independent, and any category other than Document, ObjectTag
            // or Area leaves pds null.
            if (category == BusinessObjectCategory.Document)
            {
                pds = service.GetAllDocumentPropertyDefinitions(repositoryName);
            }

            if (category == BusinessObjectCategory.ObjectTag)
            {
                pds = service.GetAllObjectTagPropertyDefinitions(repositoryName);
            }

            if (category == BusinessObjectCategory.Area)
            {
                pds = service.GetAllAreaPropertyDefinitions(repositoryName);
            }

            if (pds == null)
            {
                // A null return, not an empty list, signals an unsupported category.
                return null;
            }

            // Entries that are not DbPropertyDefinition become null elements, so the list keeps
            // the same count as the service result.
            return pds.Select(p => p as DbPropertyDefinition).ToList();
        }

        public void SetMissingSecurityProfileIds(string repositoryName)
             => FenveTor.ExplorerServer.DaldeVik.Application.Resolve<IPublishService>().SetMissingSecurityProfileIds(repositoryName);

        public void MarkItemsAsDeletedFromSource(string repositoryName, List<string> globalIDs, string sourceName)
        {
            var service = FenveTor.ExplorerServer.DaldeVik.Application.Resolve<IPublishService>();

            // The ID list carries no category, so the same IDs are marked as documents, then
            // object tags, then areas.
            service.MarkItemsAsDeletedFromSource(repositoryName, BusinessObjectCategory.Document, globalIDs, sourceName);
            service.MarkItemsAsDeletedFromSource(repositoryName, BusinessObjectCategory.ObjectTag, globalIDs, sourceName);
            service.MarkItemsAsDeletedFromSource(repositoryName, BusinessObjectCategory.Area, globalIDs, sourceName);
        }

        public void PurgeDeletedItems(string repositoryName, List<string> globalIDs, string sourceName)
            => FenveTor.ExplorerServer.DaldeVik.Application.Resolve<IPublishService>().PurgeDeletedItems(repositoryName);

        public void RemoveObsoleteRevisions(string repositoryName, List<int> obsoleteDocumentRevisions,
            List<int> obsoleteObjectTagRevisions, string sourceName)
        {
            var service = FenveTor.ExplorerServer.DaldeVik.Application.Resolve<IPublishService>();
            // Document revisions and object tag revisions go to separate service calls, documents
            // first, and each list is passed as given.
            service.RemoveObsoleteDocumentRevisions(repositoryName, obsoleteDocumentRevisions);
            service.RemoveObsoleteObjectTagRevisions(repositoryName, obsoleteObjectTagRevisions);
        }
        #endregion
    }
}
