/*
 * Processes one thumbnail work item at a time. It loads the document from the publish service and
 * picks its Content000 item, or the ContentSingle item when there is no Content000. The content is
 * saved to a uniquely named temp file through CallBackStream, UpdateTaskFacade makes a JPEG from
 * it using the configured size and timeout, and the JPEG is uploaded as the content's thumbnail.
 * If no JPEG appears, the item's flag chooses between uploading with an empty thumbnail path and
 * throwing. Both temp files are deleted in finally blocks, even when an exception escapes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Properties;
using FenveTor.EnterpriseService.Dms.Explorer.Support;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Abstract;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Supports;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using static FenveTor.EnterpriseService.TaskManagement.TaskExecution;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Thumbnails
{
	public sealed class IceThumbnailModule: ExplorerUpdateModule
    {
        #region Context Properties
        /// <summary>
        /// Reloaded from the settings store on every get, using ThumbnailConfig.Default as
        /// fallback, so GetWidth, GetHeight and the timeout each load it separately. If the payload
        /// is not a ThumbnailTaskInput, the as-cast gives null and reading RepositoryName throws.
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
        private int GetWidth()
        {
            return ThumbnailConfig.Width;
        }
        private int GetHeight()
        {
            return ThumbnailConfig.Height;
        }
        #endregion

        #region ExplorerUpdateModule Implementation
        protected override int GetTimeOutSecondsCore()
        {
            // Timeout comes from the same per-repository configuration as width and height.
            return ThumbnailConfig.Timeout;
        }
        protected override string GetRepositoryNameCore()
        {
            return (Context.InputPayload as ThumbnailTaskInput).RepositoryName;
        }
        protected override bool InitializeModuleCore()
        {
            // No setup is needed, so initialization always reports success.
            return true;
        }
        protected override string GetModuleDisplayName()
        {
            return "Thumbnail";
        }
        #endregion

        #region ExplorerIndexerUpdateModul >synchronization related procedures
        /// <summary>
        /// The bool returned by GenerateThumbnail is discarded; ProcessContent checks whether the
        /// rendition file exists instead.
        /// </summary>
        private void CreateTumbnail(string inputFile, string outputFile, StringBuilder errorMessage)
        {
            var timeout = GetTimeOut();
            var width = GetWidth();
            var height = GetHeight();

            UpdateTaskFacade.GenerateThumbnail(inputFile, outputFile, width, height,timeout, errorMessage);
        }
		#endregion

        protected override WorkItemBase ProcessWorkItemCore(WorkItemBase workItem)
        {
            string tempPath = CommonUtilities.GetTempDirectory();
            
            var sourceItem = (IceUpdateThumbnailItem)workItem;

            // A null document (none found) leaves the item as it is, with no thumbnail and no
            // error.
            var document = ExplorerServerHelper.PublishService.GetDocumentForExportByItemID(RepositoryName, sourceItem.IceDocumentID, new List<string>());
            if (document != null)
            {
                // Stored on the item so that its description shows the document name next to the
                // ID.
                sourceItem.IceDocumentName = document.Name;

                Context.Progress.ReportMessage(string.Format("Creating thumbnail '{0}'", sourceItem.IceDocumentName));
                var contentItems = ExplorerServerHelper.PublishService.GetDocumentContentItems(RepositoryName, document.ID, document.RevisionID);

                // Content000 is preferred. ContentSingle is used only when there is no Content000,
                // so at most one content item per document is processed.
                ContentItem getContentItem = contentItems.FirstOrDefault(p => p.ContentType == ContentType.Content000);
                if (getContentItem != null)
                {
                    // Exceptions from ProcessContent, including the thumbnail failure it throws,
                    // escape this method.
                    ProcessContent(workItem, document.ID, getContentItem, sourceItem.UseEmptyThumbnailWhenFailed);
                }

                ContentItem getContentItemSingle = contentItems.FirstOrDefault(p => p.ContentType == ContentType.ContentSingle);
                if (getContentItemSingle != null && getContentItem == null)
                {
                    ProcessContent(workItem, document.ID, getContentItemSingle, sourceItem.UseEmptyThumbnailWhenFailed);
                }
            }

            // The same item instance is returned, now carrying the document name when one was
            // found.
            return sourceItem;
        }
        private void ProcessContent(WorkItemBase workItem, string documentID, ContentItem contentItem, bool useEmptyThumbnailWhenFailed)
        {
            string sourceFileNameInTemp = null;
            string renditionFileNameInTemp = null;
            string tempPath = CommonUtilities.GetTempDirectory();


            var fileName = Path.GetFileNameWithoutExtension(contentItem.Name);
            var fileExt = Path.GetExtension(contentItem.Name);
            // Long names are cut to 20 characters, e.g. "AnnualProjectSummaryReportFinal.docx"
            // keeps "AnnualProjectSummary".
            if (fileName.Length > 20)
                fileName = fileName.Substring(0, 20);

            // The 32 hex digit GUID prefix ("N" format, no hyphens) keeps items with the same
            // content name from colliding in the shared temp folder.
            fileName = string.Format("{0}_{1}", Guid.NewGuid().ToString("N"), fileName);
            // ChangeExtension replaces text after the last period. A name with an inner period
            // loses its last segment: "v1.2.pdf" becomes "<guid>_v1.pdf".
            fileName = Path.ChangeExtension(fileName, fileExt);
            sourceFileNameInTemp = Path.Combine(tempPath, fileName);
            // The rendition path is the full source path plus ".jpg", e.g.
            // "<guid>_AnnualProjectSummary.docx.jpg".
            renditionFileNameInTemp = string.Format("{0}.jpg", sourceFileNameInTemp);
            try
            {
                //Read document content
                using (var stream = new CallBackStream(sourceFileNameInTemp))
                {
                    // A false result only logs a warning. The stream has already created the file,
                    // possibly empty, so thumbnail generation is still attempted. The using block
                    // closes the file first so the helper can read it.
                    if (!ExplorerServerHelper.PublishService.WriteDocumentRevisionContentItemToStream(RepositoryName, documentID, contentItem.ID, ContentDataType.NoType, stream))
                        Logger.WriteLog(string.Format("No content found for {0}", contentItem.Name), LogCategory.Warning, LogPriority.Normal);
                }
                if (File.Exists(sourceFileNameInTemp))
                {
                    try
                    {
                        var errorMessage = new StringBuilder();
                        CreateTumbnail(sourceFileNameInTemp, renditionFileNameInTemp, errorMessage);

                        if (File.Exists(renditionFileNameInTemp))
                        {
                            ExplorerServerHelper.PublishService.UpdateContentThumbnailFromFile(RepositoryName, documentID, contentItem.ContentType, renditionFileNameInTemp);
                            Context.Progress.ReportMessage(string.Format("Created thumbnail '{0}'", contentItem.Name));
                        }
                        else
                        {
                            var message = string.Format("No thumbnail created for '{0}'", contentItem.Name);
                            Context.Progress.ReportMessage(message);
                            // When the flag is set, the rendition path is deleted before the
                            // upload, so the call receives a path with no file behind it instead
                            // of the error being thrown.
                            if (useEmptyThumbnailWhenFailed)
                            {
                                DeleteTmpFile(renditionFileNameInTemp);
                                ExplorerServerHelper.PublishService.UpdateContentThumbnailFromFile(RepositoryName, documentID, contentItem.ContentType, renditionFileNameInTemp);
                            }
                            else
                            {
                                // The helper's collected error text is included. The finally
                                // blocks still delete both temp files before the exception leaves.
                                throw new Exception(string.Format("Failed to create thumbnail for '{0}'. {1}", contentItem.Name, errorMessage));
                            }
                        }
                    }
                    finally
                    {
                        // The outer finally deletes the rendition again, which also covers the
                        // paths where this inner try is never entered.
                        DeleteTmpFile(renditionFileNameInTemp);
					}
				}
			}
			finally
			{
                DeleteTmpFile(sourceFileNameInTemp);
                DeleteTmpFile(renditionFileNameInTemp);
			}
		}
    }
}
