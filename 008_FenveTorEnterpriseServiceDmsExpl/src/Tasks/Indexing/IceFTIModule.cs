/*
 * Indexes one document per work item for full-text search. ProcessWorkItemCore loads the document
 * and its content items. For each content item, ProcessContentItem either skips it by extension,
 * writing a "_" record, or downloads it to a temp file. It then runs text extraction to a sibling
 * ".index" file and stores the text read back from that file. A work item succeeds only if a
 * primary source or preview item was indexed; otherwise it either writes empty records or throws.
 * Settings come from FullTextConfig for the repository named in FtiTaskInput.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Abstract;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Supports;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Indexing
{
    public sealed class IceFTIModule : ExplorerUpdateModule
    {
        #region Private

        /// <summary>
        /// Every access calls LoadDmsConfigurationData again, using the task input's repository
        /// name and FullTextConfig.Default as the default argument.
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

        private string GetIgnoredExtensions()
        {
            return FullTextConfig.ExcludedExtensions;
        }
        #endregion

        #region Abstract Implementations

        protected override string GetModuleDisplayName()
        {
            return "FullText Extraction";
        }

        /// <summary>
        /// Returns false for an empty extension, for "rendition", and for anything listed in
        /// ExcludedExtensions; every other extension is indexed.
        /// </summary>
        private bool NeedToProcess(string extension)
        {
            // Leading dots are removed, so ".PDF" becomes "PDF" before the case-insensitive
            // comparisons.
            extension = extension.TrimStart(new char[] {'.'});
            if (string.IsNullOrEmpty(extension))
                return false;

            if (extension.Equals("rendition", StringComparison.OrdinalIgnoreCase))
                return false;
            var result = GetIgnoredExtensions();
               
            if (!string.IsNullOrEmpty(result))
            {
                // Commas, semicolons and dots all separate entries, and empty pieces are dropped,
                // so "pdf; .tmp,log" excludes "pdf", "tmp" and "log".
                var exclusions = result.ToLower().Split(",;.".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if(exclusions !=null && exclusions.Length>0)
                {
                    foreach (var ext in exclusions)
                    {
                        if(ext.Equals(extension, StringComparison.OrdinalIgnoreCase))
                            return false;
                    }
                   
                }
                
                       
            }
       

           
            return true;
            
        }

        /// <summary>
        /// Returns the work item when the document is indexed. It throws, after adding the message
        /// to the item's comment, when the document is indexed only partly or not at all and empty
        /// records are not allowed.
        /// </summary>
        protected override WorkItemBase ProcessWorkItemCore(WorkItemBase workItem)
        {
            var provider = (IceUpdateContentIndexItem) workItem;
            try
            {
                var passedContentItems = new List<ContentItem>();
                var exceptedContentItems = new List<ContentItem>();

                var document = ExplorerServerHelper.PublishService.GetDocumentForExportByItemID(RepositoryName, provider.IceDocumentID, new List<string>());
                if (document != null)
                {
                    provider.IceDocumentName = document.Name;
                    var contentItems = ExplorerServerHelper.PublishService.GetDocumentContentItems(RepositoryName, document.ID, document.RevisionID);
                    // A null list returns early. Because this skips the primary-content check
                    // below, the item is not treated as failed.
                    if (contentItems == null) return provider; //simply return so the data is not marked as failed;
                    foreach (var contentItem in contentItems)
                    {
                        Context.Progress.ReportMessage(string.Format("Indexing '{0}'", contentItem.Name));
                        try
                        {
                            var passed = ProcessContentItem(document.ID, contentItem);
                            
                            if(passed)
                            passedContentItems.Add(contentItem);
                            else
                            {
                                // A skipped content item still gets an index record, consisting of
                                // the single character "_".
                                ExplorerServerHelper.PublishService.UpdateContentIndex(RepositoryName, document.ID, contentItem.ID, new char[]{'_'});
                            }

                            
                        }
                        catch (Exception)
                        {
                            // Items that threw are collected, so they can be given empty records
                            // below if the work item allows it.
                            exceptedContentItems.Add(contentItem);
                        }
                    }
                }

                // Success needs at least one indexed PrimaryContentSource or Preview item. A
                // missing document always throws, because it fails the document != null check.
                if (!passedContentItems.Exists(pi => pi.ContentType == ContentType.PrimaryContentSource || pi.ContentType == ContentType.Preview))
                {
                    if (provider.UseEmptyRecordWhenFailed && document != null)
                    {
                        foreach (var contentItem in exceptedContentItems)
                            ExplorerServerHelper.PublishService.UpdateContentIndex(RepositoryName, document.ID, contentItem.ID, new char[0]);
                    }
                    else
                    {
                        throw new InvalidOperationException(string.Format("IFilter failed for '{0}'", provider.IceDocumentName));
                    }
                }
            }
            catch (Exception e)
            {
                // The error text is appended to the work item's comment before the same exception
                // is rethrown.
                provider.AppendComment(e.Message);
                throw;
            }
            return provider;
        }

        /// <summary>
        /// Returns false only for an excluded extension and true once the extracted text is stored.
        /// A missing content stream, or missing output after extraction, throws instead.
        /// </summary>
        private bool ProcessContentItem(string documentID, ContentItem contentItem)
        {
            var tmpDirectory = CommonUtilities.GetTempDirectory();
            var fileName = Path.GetFileNameWithoutExtension(contentItem.Name);
            var fileExtension = Path.GetExtension(contentItem.Name);
            // The base name is cut to 20 characters and prefixed with a GUID, so "Annual financial
            // report 2x.docx" becomes "<guid>_Annual financial rep.docx".
            if (fileName.Length > 20)
                fileName = fileName.Substring(0, 20);
            const string format = "{0}_{1}";
            var managedGuid = System.Guid.NewGuid();
            fileName = string.Format(format, managedGuid.ToString("N"), fileName);
            fileName = Path.ChangeExtension(fileName, fileExtension);
            var tmpInputFile = Path.Combine(tmpDirectory, fileName);
            var tmpOutputFile = string.Format("{0}.index", tmpInputFile);
            try
            {
                if (!NeedToProcess(fileExtension)) return false;

                var isSucceed = false;
                // The stream is disposed before extraction, so the temp file is complete when
                // IndexContent reads it.
                using (var callbackStream = new CallBackStream(tmpInputFile))
                {
                    isSucceed = ExplorerServerHelper.PublishService.WriteDocumentRevisionContentItemToStream(RepositoryName,
                        documentID,
                        contentItem.ID,
                        ContentDataType.HighResolution,
                        callbackStream);
                }

                if(isSucceed)
                {
                    IndexContent(tmpInputFile, tmpOutputFile, contentItem.Name);
                }
                else
                {
                    // A false return means no content came back; ProcessWorkItemCore then counts
                    // the item among those that threw.
                    throw new Exception(string.Format("No content found for '{0}'", contentItem.Name));
                }
               

                if (File.Exists(tmpOutputFile))
                {
                    using (var reader = File.OpenText(tmpOutputFile))
                    {
                        var content = reader.ReadToEnd().ToCharArray();
                        // Empty extracted text is stored as a single space, which keeps it apart
                        // from the zero-length records written for failed items.
                        if (content.Length == 0)
                            content = new[] {' '};

                        ExplorerServerHelper.PublishService.UpdateContentIndex(RepositoryName, documentID, contentItem.ID, content);
                    }
                }
                else
                {
                    throw new InvalidOperationException(string.Format("IFilter failed for '{0}'", contentItem.Name));
                }
            }
            finally
            {
                // Both temp files are deleted on every path, including skip, success and
                // exceptions.
                DeleteTmpFile(tmpInputFile);
                DeleteTmpFile(tmpOutputFile);
            }
            return true;
        }

        private void IndexContent(string inputFile, string outputFile, string documentName)
        {
            var timeout = GetTimeOut();
            var resultMessages = new StringBuilder();
            // If extraction fails, the partial output file is removed and the collected result
            // messages are added to the exception text.
            if (!UpdateTaskFacade.GenerateContentIndex(inputFile, outputFile, timeout, resultMessages))
            {
                DeleteTmpFile(outputFile);
                throw new InvalidOperationException(string.Format("IFilter failed for '{0}'. " + resultMessages, documentName));
            }
        }

        /// <summary>
        /// Supplies the timeout from FullTextConfig to the base module.
        /// </summary>
        protected override int GetTimeOutSecondsCore()
        {
            return FullTextConfig.Timeout;
        }

        protected override string GetRepositoryNameCore()
        {
            return ((FtiTaskInput) Context.InputPayload).RepositoryName;
        }

        protected override bool InitializeModuleCore()
        {
            return true;
        }
        #endregion
    }
}
