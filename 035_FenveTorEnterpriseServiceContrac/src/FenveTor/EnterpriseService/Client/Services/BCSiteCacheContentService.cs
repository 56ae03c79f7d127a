/*
 * Wraps the IBCSiteCacheContentService contract so callers can read a repository's state and its
 * preload collections, and builds SiteCacheHandler.ashx links for fetching cached content. Each
 * query method opens its own channel, makes one call and disposes the channel when the call
 * returns. Because of this, the methods share no connection state and can be called in any order.
 * The URL helpers make no service call; they build every link from ServerAddress through
 * ApplicationRoot.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Publishing;
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.Renditions;

namespace FenveTor.EnterpriseService.Client.Services
{
    /// <summary>
    /// Provides the client methods for calling BCSiteCacheContentService service
    /// </summary>
    public class BCSiteCacheContentService : ServiceProxyBase<IBCSiteCacheContentService>
    {
        /// <summary>
        /// Passes the fixed name "BCSiteCacheContentService" to the base along with the address and
        /// credentials; localBces is optional and forwarded as given.
        /// </summary>
        internal BCSiteCacheContentService(Uri serverAddress, string userName, string password, LocalBces localBces = null)
            : base(serverAddress, "BCSiteCacheContentService", userName, password, localBces)
        {
        }

        #region ContentNode operations

        /// <summary>
        /// Get the repository state corresponding to the specified repository.
        /// </summary>
        /// <param name="repositoryName"></param>
        public CydetorRepositoryState GetRepositoryState(string repositoryName)
        {
            // The using block disposes the wrapper even when the remote call throws, so a service
            // exception reaches the caller only after the channel has been released.
            using (ServiceClientWrapper<IBCSiteCacheContentService> channel = CreateChannel())
            {
                return channel.Client.GetRepositoryState(repositoryName);
            }
        }

        /// <summary>
        /// Get all PreloadCollection objects defined in the specified repository.
        /// </summary>
        /// <param name="repositoryName"></param>
        public List<CydetorQuery> GetAllPreloadCollections(string repositoryName)
        {
            using (ServiceClientWrapper<IBCSiteCacheContentService> channel = CreateChannel())
            {
                return channel.Client.GetAllPreloadCollections(repositoryName);
            }
        }

        /// <summary>
        /// Get the number of documents in a predefined query collection.
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="collectionName"></param>
        public int GetDocumentCountForPreloadCollection(string repositoryName, string collectionName)
        {
            using (ServiceClientWrapper<IBCSiteCacheContentService> channel = CreateChannel())
            {
                return channel.Client.GetDocumentCountForPreloadCollection(repositoryName, collectionName);
            }
        }

        /// <summary>
        /// Get cach content for the documents in a predefined query collection.
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="collectionName"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        public List<CydetorDocumentRevisionContent> GetDocumentsInPreloadCollection(string repositoryName, string collectionName, int pageIndex, int pageSize)
        {
            // pageIndex and pageSize go to the service unchanged. Pair this with
            // GetDocumentCountForPreloadCollection to work out how many pages to request: for
            // example, 250 documents at a pageSize of 100 take three pages.
            using (ServiceClientWrapper<IBCSiteCacheContentService> channel = CreateChannel())
            {
                return channel.Client.GetDocumentsInPreloadCollection(repositoryName, collectionName, pageIndex, pageSize);
            }
        }

        #endregion ContentNode operations

        #region Properties

        internal string ApplicationRoot
        {
            get { return string.Format("{0}://{1}:{2}/{3}", ServerAddress.Scheme, TrimPath(ServerAddress.Host), ServerAddress.Port, TrimPath(ServerAddress.LocalPath)); }
        }

        /// <summary>
        /// Formats a content page request
        /// </summary>
        public string FormatContentUrl(string repositoryName, int contentItemId)
        {
            // For repository "Main" and item 42 this gives
            // "{ApplicationRoot}/Content/SiteCacheHandler.ashx?repository=Main&contid=42".
            return string.Format("{0}/Content/SiteCacheHandler.ashx?repository={1}&contid={2}", ApplicationRoot, repositoryName, contentItemId);
        }

        /// <summary>
        /// Formats a revision content page request
        /// </summary>
        public string FormatContentUrl(string repositoryName, int revisionId, bool isRendition, string hybridPartName)
        {
            string url = string.Format("{0}/Content/SiteCacheHandler.ashx?repository={1}&revid={2}", ApplicationRoot, repositoryName, revisionId);

            // The checks run in order, so isRendition wins even when a part name is given. A null
            // or empty hybridPartName with isRendition false yields CT=RevisionContent, while the
            // part "Body" yields "&CT=HybridPart&PartName=Body".
            if (isRendition)
                return url + "&CT=Rendition";
            else if (!string.IsNullOrEmpty(hybridPartName))
                return url + "&CT=HybridPart&PartName=" + hybridPartName;
            else
                return url + "&CT=RevisionContent";
        }
        #endregion

    }
}
