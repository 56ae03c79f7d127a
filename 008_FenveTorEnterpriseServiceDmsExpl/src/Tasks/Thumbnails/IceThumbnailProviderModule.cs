/*
 * First module of the thumbnail task. It fills WorkItemList with one IceUpdateThumbnailItem per
 * document that the publish service reports as lacking a thumbnail. When ClearEmptyRecords is set,
 * it first clears empty thumbnail records. The same setting, inverted, becomes each item's
 * fallback flag. Any exception is logged and swallowed, so the list can end up partial or empty
 * without the task failing here.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Dms.Explorer.Properties;
using FenveTor.EnterpriseService.Dms.Explorer.Support;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Abstract;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using static FenveTor.EnterpriseService.TaskManagement.TaskExecution;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.ExplorerServer.Services.Import;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.Afx;
using FenveTor.EnterpriseService.Contracts.DataContracts;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Thumbnails
{
	public sealed class IceThumbnailProviderModule : ExplorerUpdateProviderModule
    {
        #region Context Properties
        /// <summary>
        /// Reloaded from the settings store on each get; InitializeWorkItemsCore reads it three
        /// times, giving three separate loads.
        /// </summary>
        public ThumbnailConfig ThumbnailConfig
        {
            get 
            {
                var context = Context.InputPayload as ThumbnailTaskInput;
                var thumbnailConfig = PersistanceHelper.GetDao<DbSettingsDao>().LoadDmsConfigurationData(context.RepositoryName, DmsCategory.Explorer, ThumbnailConfig.Default);
                return thumbnailConfig;
            }
        }
        #endregion

        #region ExplorerUpdateProviderModule Implementation
        protected override string GetModuleDisplayName()
        {
            return "Extracting Documents";
        }
		protected override void InitializeWorkItemsCore()
		{
			try
			{
				IPublishService publishWebService = ExplorerServerHelper.PublishService;

				if (publishWebService == null)
				{
					throw new NullReferenceException("PublishService is not available.");
				}
				if (ThumbnailConfig == null)
				{
					throw new NullReferenceException("ThumbnailConfig is not available.");
				}
				if (WorkItemList == null)
				{
					throw new NullReferenceException("WorkItemList is not available.");
				}

				if (ThumbnailConfig.ClearEmptyRecords)
				{
					publishWebService.ClearEmptyThumbnails(RepositoryName);
				}

				// Items are added in the order the service returns the IDs.
				IEnumerable<string> documentIDs = publishWebService.GetDocumentsWithoutThumbnail(RepositoryName);

				// Inverted on purpose: with ClearEmptyRecords off, a failed document receives an
				// empty thumbnail; with it on, the failure is thrown in IceThumbnailModule.
				bool useEmptyThumnbailWhenFailed = !ThumbnailConfig.ClearEmptyRecords;

				foreach (string documentID in documentIDs)
				{
					 
                    WorkItemList.Add(new IceUpdateThumbnailItem(documentID, RepositoryName, useEmptyThumnbailWhenFailed));
				}
			}
			catch (Exception ex)
			{
				// Items added before the exception remain in WorkItemList.
				LogFacade.WriteError(ex);
                LogFacade.WriteError(ex.StackTrace);
			}
		}
		protected override string GetRepositoryName()
		{
            // A payload that is not a ThumbnailTaskInput gives null here and throws
            // NullReferenceException.
            return (Context.InputPayload as ThumbnailTaskInput).RepositoryName;
		}
        #endregion
    }
}
