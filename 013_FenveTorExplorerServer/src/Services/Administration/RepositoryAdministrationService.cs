/*
 * Provides repository maintenance operations: purging documents, object tags or projects, either
 * by a filter expression or all at once, and deleting configured type definitions by name. Every
 * purge method first calls RequireServiceProcess and then asks RepositoryManager for the purge. It
 * follows the purge with keyword cleanup, and for documents and projects also with empty-folder
 * cleanup. Every configuration delete runs its ConfigurationManager call inside a using block over
 * WithGlobalPermission.WithConfigureRepositoryPermission. Both managers are inherited from
 * ServiceBase, which receives the constructor arguments unchanged.
 */
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Services.Core;

using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Security;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Services.Administration
{
    public class RepositoryAdministrationService
        : ServiceBase, IRepositoryAdministrationService
    {
        public RepositoryAdministrationService(Services.ServiceFacade sf, Business.BusinessFacade facade, BusinessManagers bl, ILogger logger, bool requiresRepository)
            : base(sf, facade, bl, logger, requiresRepository)
        { }

        #region Repository operations

        public virtual void PurgeDocuments(string repositoryName, Expression filter)
        {
            // RequireServiceProcess runs before anything is purged, so if it throws, no purge or
            // cleanup step is reached.
            RequireServiceProcess();
            RepositoryManager.PurgeDocuments(filter);
            // Cleanup runs only after the purge returns. Keywords and folders that became unused
            // through the purge are handled in the same call.
            RepositoryManager.DeleteUnusedKeywords();
            RepositoryManager.DeleteEmptyFolders();
        }

        public virtual void PurgeObjectTags(string repositoryName, Expression filter)
        {
            RequireServiceProcess();
            // Object tag purges are followed by keyword cleanup only. Unlike the document and
            // project purges, DeleteEmptyFolders is not called here.
            RepositoryManager.PurgeObjectTags(filter);
            RepositoryManager.DeleteUnusedKeywords();
        }

        public virtual void PurgeProjects(string repositoryName, Expression filter)
        {
            RequireServiceProcess();
            RepositoryManager.PurgeProjects(filter);
            RepositoryManager.DeleteUnusedKeywords();
            RepositoryManager.DeleteEmptyFolders();
        }

        public virtual void PurgeAllDocuments(string repositoryName)
        {
            RequireServiceProcess();
            // This is the unfiltered variant of PurgeDocuments. It is followed by the same two
            // cleanup steps in the same order.
            RepositoryManager.PurgeAllDocuments();
            RepositoryManager.DeleteUnusedKeywords();
            RepositoryManager.DeleteEmptyFolders();
        }

        public virtual void PurgeAllObjectTags(string repositoryName)
        {
            RequireServiceProcess();
            // Like PurgeObjectTags, this variant skips the empty-folder cleanup.
            RepositoryManager.PurgeAllObjectTags();
            RepositoryManager.DeleteUnusedKeywords();
        }

        public virtual void PurgeAllProjects(string repositoryName)
        {
            RequireServiceProcess();
            RepositoryManager.PurgeAllProjects();
            RepositoryManager.DeleteUnusedKeywords();
            RepositoryManager.DeleteEmptyFolders();
        }

        #endregion
        
        #region Configuration

        public virtual void DeleteDocumentType(string repositoryName, string name)
        {
            // The object returned by WithConfigureRepositoryPermission is disposed when the block
            // ends, whether the delete returns or throws. The deletion itself always runs inside
            // that scope.
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.DeleteDocumentType(name);
            }
        }

        public virtual void DeleteObjectTagType(string repositoryName, string name)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.DeleteObjectTagType(name);
            }
        }

        public virtual void DeleteAreaType(string repositoryName, string name)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.DeleteAreaType(name);
            }
        }

        public virtual void DeleteDocumentReferenceType(string repositoryName, string name)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.DeleteDocumentReferenceType(name);
            }
        }

        public virtual void DeleteObjectTagReferenceType(string repositoryName, string name)
        {
            using (WithGlobalPermission.WithConfigureRepositoryPermission)
            {
                ConfigurationManager.DeleteObjectTagReferenceType(name);
            }
        }

        #endregion
    }
}
