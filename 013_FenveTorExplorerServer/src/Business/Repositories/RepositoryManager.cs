/*
 * Lists configured repositories with their version and upgrade state, and purges documents, object
 * tags and projects. GetRepositories compares each repository's stored data version with the
 * version that the upgrade command for its provider reports, and sets the upgrade flags from that
 * comparison. Filtered purges first collect the matching items, then remove each item in its own
 * committed transaction, so items purged before a failure stay purged. Project purging recurses
 * through subprojects. It removes children, documents and object tags before the project itself,
 * and shares a list of failed project IDs across the recursion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Database.Sql;
using FenveTor.ExplorerServer.Database.Oracle;
using FenveTor.ExplorerServer.Business.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.ExplorerServer.Business.Repositories
{
    public class RepositoryManager : Business.Core.BusinessManagerBase, IRepositoryManager
    {
        public RepositoryManager( IUserManagementManager userManager, IDaoFacade daoFacade, ILogger logger)
            : base(daoFacade, logger)
        {
        }

        public virtual List<RepositoryDescriptor> GetRepositories(bool includeInactive, bool includeIfNotUpgraded)
        {
            List<RepositoryDescriptor> returnRepositories = new List<RepositoryDescriptor>();
            foreach (RepositoryDescriptor repository in DaldeVik.Application.GetExplorerRepositories())
            {
                // Versions start at zero, so offline or failed repositories still have defined
                // numbers; their flags are decided by the "##" marker instead.
                int softwareDataVersion = 0, softwareUpdateVersion = 0;
                int repositoryDataVersion = 0, repositoryUpdateVersion = 0;
                bool isUnavailable = false;

                try
                {
                    repository.SoftwareVersion = this.GetSoftwareDataVersion(repository, out softwareDataVersion, out softwareUpdateVersion);
                    // "##" marks an unknown repository version and stays in place for offline
                    // repositories, whose database is not queried.
                    repository.DataVersion = "##";
                    
                    if (!repository.IsInOffline)
                    {
                        repository.DataVersion = this.GetRepositoryDataVersion(repository, out repositoryDataVersion, out repositoryUpdateVersion);
                    }
                }
                catch (Exception eException)
                {
                    // Any failure, including one while reading the software version, marks the
                    // repository unavailable and is logged at highest priority instead of stopping
                    // the listing.
                    repository.DataVersion = "##";
                    isUnavailable = true;
                    this.Logger.WriteLog(eException.Message, LogCategory.Database, LogPriority.Highest);
                }

                // Unavailable repositories are dropped unless inactive ones are requested; offline
                // ones are not marked unavailable and stay listed.
                if (isUnavailable && !includeInactive) continue;

                repository.IsUnavailable = isUnavailable;
                // With no known repository version, neither upgrade is flagged.
                if (repository.DataVersion == "##")
                {
                    repository.SoftwareUpgradeRequired = false;
                    repository.DatabaseUpgradeRequired = false;
                }
                else if (repositoryDataVersion == softwareDataVersion)
                {
                    // With equal data versions the update numbers decide: repository 5.3 against
                    // software 5.2 needs a software upgrade, 5.1 against 5.2 needs a database
                    // upgrade, and 5.2 against 5.2 needs neither.
                    repository.SoftwareUpgradeRequired = repositoryUpdateVersion > softwareUpdateVersion;
                    repository.DatabaseUpgradeRequired = repositoryUpdateVersion < softwareUpdateVersion;
                }
                else
                {
                    // With different data versions the update numbers are ignored: repository 4.9
                    // against software 5.0 needs a database upgrade.
                    repository.SoftwareUpgradeRequired = repositoryDataVersion > softwareDataVersion;
                    repository.DatabaseUpgradeRequired = repositoryDataVersion < softwareDataVersion;
                }

                // Repositories needing either upgrade are returned only when includeIfNotUpgraded
                // is set.
                if (includeIfNotUpgraded || (!repository.SoftwareUpgradeRequired && !repository.DatabaseUpgradeRequired))
                {
                    returnRepositories.Add(repository);
                }
            }

            return returnRepositories;
        }

        private string GetRepositoryDataVersion(RepositoryDescriptor repository, out int dataVersion, out int updateVersion)
        {
            dataVersion = 0;
            updateVersion = 0;
            // The read-committed transaction is opened against the named repository rather than
            // the default one and is used only for reading.
            using (DbWrappedTransactionBase trx = this.BeginTransaction(repository.Name, IsolationLevel.ReadCommitted))
            {
                List<Explorer.Common.BusinessObjects.Items.RepositoryDataVersion> dataVersions = ApplicationConfigurationDao.GetDataVersions();
                // Takes the highest data version, then the highest update number among rows of
                // that version: rows (4,9), (5,1) and (5,3) give "5.3". An empty list makes Max
                // throw, which GetRepositories reports as unavailable.
                dataVersion = dataVersions.Max(p => p.DataVersionNumber);
                // An out parameter cannot be used inside a lambda, so its value is copied to a
                // local first.
                int dv = dataVersion;
                updateVersion = dataVersions.Where(p => p.DataVersionNumber == dv).Max(p => p.UpdateNumber);
            }
            return string.Format("{0}.{1}", dataVersion, updateVersion);
        }

        private string GetSoftwareDataVersion(RepositoryDescriptor repository, out int dataVersion, out int updateVersion)
        {
            dataVersion = 0;
            updateVersion = 0;
            // SQL versions come from static members; any other provider goes to an Oracle command
            // built on the repository's connection string.
            if (repository.Provider == DbProviderCategory.SqlDatabase)
            {
                dataVersion = SqlUpgradeDatabaseCommand.GetSoftwareDataVersion();
                updateVersion = SqlUpgradeDatabaseCommand.SoftwareUpdateVersion();
            }
            else
            {

                OracleUpgradeDatabaseCommand oraCommand = new OracleUpgradeDatabaseCommand(repository.ConnectionString);
                dataVersion = oraCommand.GetSoftwareDataVersion();
                updateVersion = oraCommand.SoftwareUpdateVersion();
            }
            return string.Format("{0}.{1}", dataVersion, updateVersion);
        }

        public virtual ContentLocation GetContentLocation(string repositoryName, string contentLocationName)
        {
            using (this.BeginDataContextWithoutTx(repositoryName))
            {
                return ImportDao.GetContentLocation(contentLocationName);
            }
        }


        public void PurgeDocuments(Expression filter)
        {
            DocumentCollection docs;
            using (this.BeginDataContextWithoutTx())
            {
                // The flag is set only around the search and reset right after it.
                DocumentDao.flagfordeletedoc = true;
                docs = DocumentDao.SearchForDocumentsByFilter(filter, null, true, new List<string>(), null, 0, -1, false);
                DocumentDao.flagfordeletedoc = false;
            }

            // Each document is purged in its own committed transaction after the search context
            // has closed, so a failure leaves earlier purges in place.
            foreach (Document d in docs.Items)
            {
                using (DbWrappedTransactionBase trx = this.BeginTransaction())
                {
                    DocumentDao.PurgeDocument(d.ID);
                    trx.Commit();
                }
            }
        }

        public void DeleteEmptyFolders()
        {
            using (DbWrappedTransactionBase trx = this.BeginTransaction())
            {
                ImportDao.DeleteEmptyFolders();
                trx.Commit();
            }
        }

        public void DeleteUnusedKeywords()
        {
            using (DbWrappedTransactionBase trx = this.BeginTransaction())
            {
                ImportDao.DeleteUnusedKeywords();
                trx.Commit();
            }
        }

        public void DeleteUnusedDocumentRootRecords()
        {
            using (DbWrappedTransactionBase trx = this.BeginTransaction())
            {
                ImportDao.DeleteUnusedDocumentRootRecords();
                trx.Commit();
            }
        }

        public void DeleteUnusedObjectTagRootRecords()
        {
            using (DbWrappedTransactionBase trx = this.BeginTransaction())
            {
                ImportDao.DeleteUnusedObjectTagRootRecords();
                trx.Commit();
            }
        }


        public void PurgeObjectTags(Expression filter)
        {
            ObjectTagCollection objectTags;
            using (this.BeginTransaction())
            {
                objectTags = ObjectTagDao.SearchForObjectTagsByFilter(filter, null, true, new List<string>(), null, 0, -1, false);
            }
            
            foreach (ObjectTag tag in objectTags.Items)
            {
                using (DbWrappedTransactionBase trx = this.BeginTransaction())
                {
                    ObjectTagDao.PurgeObjectTag(tag.ID);
                    trx.Commit();
                }
            }
        }


        public void PurgeProjects(Expression filter)
        {
            // Recursion starts with an empty list of failed project IDs.
            PurgeProjectsReq(filter, new List<int>());
        }

        /// <summary>
        /// fr holds IDs of projects that failed so far and is shared by every recursive call; a
        /// call with any failure still handles its remaining projects, then throws, and the
        /// caller's catch counts that as a failure of the parent.
        /// </summary>
        private void PurgeProjectsReq(Expression filter, List<int> fr)
        {
            AreaCollection areas;
            using (this.BeginTransaction())
            {
                // Only master areas are searched, with the caller's filter appended to that
                // condition.
                Expression masterFilter = Utils.AppendFilter(filter, Expression.Equal(SystemProperty.IsMaster, true));
                areas = AreaDao.SearchForAreas(masterFilter, null, new List<string>(), null, 0, -1, false, true);
            }
            int errCount = 0;
            foreach (Area area in areas.Items)
            {
                //--Check this project in here list
                int projectID = int.Parse(area.ID);
                // A project already recorded as failed is counted again and skipped, not retried.
                if (fr.Exists(r => r == projectID))
                {
                    errCount++;
                    continue;
                }

                try
                {
                    //--Delete sub projects -> do a recursive delete
                    BinaryExpression areaFilter = Expression.Equal(SystemProperty.Parent, area.ID.ToString());
                    // Subprojects go first, and if one fails, this project keeps its documents,
                    // tags and record; for example, when child 7 of project 5 fails, the inner
                    // call adds 7 and throws, the catch here adds 5, and this level reports its
                    // own count.
                    this.PurgeProjectsReq(areaFilter, fr);

                    //--Delete documents in a project
                    BinaryExpression docFilter = Expression.Equal(SystemProperty.Area, area.ID.ToString());
                    // Documents and then object tags are selected by the same Area filter, each
                    // purged in its own transaction.
                    this.PurgeDocuments(docFilter);

                    //--Delete object Tag in a project
                    this.PurgeObjectTags(docFilter);

                    //----Purge the project
                    using (DbWrappedTransactionBase trx = this.BeginTransaction())
                    {
                        // The project record is removed last, after what belongs to it.
                        AreaDao.PurgeProject(area.ID);
                        trx.Commit();
                    }
                }
                catch
                {
                    fr.Add(projectID);
                    errCount++;
                }
            }
            // The count covers only projects at this level, including skipped ones; deeper
            // failures show up here as the failure of their parent.
            if (errCount > 0)
                throw new Exception(String.Format("{0} project(s) failed to purge", errCount));
        }

        public void PurgeAllDocuments()
        {
            // This removes all documents through one DAO call in a single transaction, unlike the
            // filtered purge.
            using (DbWrappedTransactionBase trx = this.BeginTransaction())
            {
                ApplicationConfigurationDao.PurgeAllDocuments();
                trx.Commit();
            }
        }


        public void PurgeAllObjectTags()
        {
            using (DbWrappedTransactionBase trx = this.BeginTransaction())
            {
                ApplicationConfigurationDao.PurgeAllObjectTags();
                trx.Commit();
            }
        }


        public void PurgeAllProjects()
        {
            PurgeProjects(null);
        }
    }
}
