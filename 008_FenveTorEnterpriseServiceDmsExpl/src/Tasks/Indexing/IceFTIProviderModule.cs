/*
 * Builds the full-text indexing work list and triggers the index rebuild at the end of the run.
 * InitializeWorkItemsCore checks its dependencies, optionally clears empty index records, and adds
 * one IceUpdateContentIndexItem per unindexed document. OnTaskExecutionCompletedCore rebuilds the
 * repository's full-text indexes before the base completion handling runs.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Abstract;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Indexing
{
    public sealed class IceFTIProviderModule : ExplorerUpdateProviderModule
    {
        #region Private

        /// <summary>
        /// Reloads settings from the DAO on every access, keyed by the task input's repository
        /// name.
        /// </summary>
        private FullTextConfig FullTextConfig
        {
            get
            {
                var input = (FtiTaskInput) Context.InputPayload;
                return PersistanceHelper.GetDao<DbSettingsDao>()
                    .LoadDmsConfigurationData(input.RepositoryName, DmsCategory.Server, FullTextConfig.Default);
            }
        }

        #endregion

        #region Abstract Implementations

        protected override string GetModuleDisplayName()
        {
            return "Extracting Documents";
        }

        protected override void InitializeWorkItemsCore()
        {
            try
            {
                if (ExplorerServerHelper.PublishService == null)
                    throw new NullReferenceException("PublishService is not available.");
                if (FullTextConfig == null)
                    throw new NullReferenceException("FullTextConfig is not available.");
                if (WorkItemList == null)
                    throw new NullReferenceException("WorkItemList is not available.");
                // This flag is also inverted into writeEmptyRecord. After a clear, failing
                // documents fail rather than getting new empty records; without a clear, failed
                // content items get empty records.
                if (FullTextConfig.ClearEmptyRecords) //clear the empty records and re-add them down the road;
                    ExplorerServerHelper.PublishService.ClearEmptyFullTextIndex(RepositoryName);

                //Get all differentiating docuemnt ids
                var documents = ExplorerServerHelper.PublishService.GetUnindexedDocuments(RepositoryName);
                var writeEmptyRecord = !FullTextConfig.ClearEmptyRecords;
                foreach (var document in documents)
                    WorkItemList.Add(new IceUpdateContentIndexItem(document, RepositoryName, writeEmptyRecord));
            }
            catch (Exception exception)
            {
                // Errors are only logged and not rethrown, so the work list keeps whatever items
                // were added before the failure, possibly none.
                LogFacade.WriteError(exception, LogCategory.Task);
                LogFacade.WriteError(exception.StackTrace, LogCategory.Task);
            }
        }

        protected override void OnTaskExecutionCompletedCore(int totalWorkItemsCount, int passedWorkItemsCount, int failedWorkItemsCount)
        {
            var repositoryName = ((FtiTaskInput) Context.InputPayload).RepositoryName;
            ShowStatusMessage("Rebuilding Indexes");
            // The index rebuild runs for every completed run, whatever the passed and failed
            // counts are.
            ExplorerServerHelper.ConfigurationService.RebuildFullTextIndexes(repositoryName);
            base.OnTaskExecutionCompletedCore(totalWorkItemsCount, passedWorkItemsCount, failedWorkItemsCount);
        }
      
        protected override string GetRepositoryName()
        {
            return ((FtiTaskInput) Context.InputPayload).RepositoryName;
        }
        #endregion
    }
}
