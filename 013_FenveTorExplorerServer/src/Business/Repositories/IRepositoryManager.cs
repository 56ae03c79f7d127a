using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Business.Repositories
{
    /// <summary>
    /// Manager that performs all read operations on repositories.
    /// </summary>
    public interface IRepositoryManager
    {
        /// <summary>
        /// Get all available repositories with their descriptions and options.
        /// </summary>
        /// <param name="includeInactive">Includes also repositories which may be temporarily unavailable</param>
        /// <param name="includeIfNotUpgraded">if true</param>
        List<RepositoryDescriptor> GetRepositories(bool includeInactive, bool includeIfNotUpgraded);

        /// <summary>
        /// Get repository content location record of given name. If not found or name is null, default content location is returned.
        /// </summary>
        /// <param name="repositoryName">Repository name</param>
        /// <param name="contentLocationName">Content location name</param>
        ContentLocation GetContentLocation(string repositoryName, string contentLocationName);
        /// <summary>
        /// Purges all documents from database and attempts to delete all document content from content directory.
        /// </summary>
        void PurgeAllDocuments();

        /// <summary>
        /// Purges all object tags from database and attempts to delete all object tag admin content from content directory.
        /// </summary>
        void PurgeAllObjectTags();

        /// <summary>
        /// Purges projects from database.
        /// </summary>
        void PurgeAllProjects();

        /// <summary>
        /// Purges documents from database using selected filter and attempts to delete all document content from content directory.
        /// </summary>
        /// <param name="filter">Document filter.</param>
        void PurgeDocuments(Expression filter);

        /// <summary>
        /// Purges object tags from database using selected filter and attempts to delete all document content from content directory.
        /// </summary>
        /// <param name="filter">Document filter.</param>
        void PurgeObjectTags(Expression filter);

        /// <summary>
        /// Purges projects using provided filter from database.
        /// </summary>
        /// <param name="filter">Document filter.</param>
        void PurgeProjects(Expression filter);

        /// <summary>
        /// Deletes unused records in Keyword and RevisionedIitemKeyword tables.
        /// </summary>
        void DeleteUnusedKeywords();

        /// <summary>
        /// Deletes unused folders of type Folder in Structure table.
        /// </summary>
        void DeleteEmptyFolders();

        /// <summary>
        /// Deletes records in RootDocument table which are not linek anywhere.
        /// </summary>
        void DeleteUnusedDocumentRootRecords();

        /// <summary>
        /// Deletes records in RootObjectTag table which are not linek anywhere.
        /// </summary>
        void DeleteUnusedObjectTagRootRecords();
    }
}
