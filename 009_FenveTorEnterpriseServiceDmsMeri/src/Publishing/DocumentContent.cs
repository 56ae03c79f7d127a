#region References

using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Publisher;
using FenveTor.Publisher.Metadata;
using FenveTor.Supports;
using System;
using System.IO;

#endregion

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    /// <summary>
    /// The <see cref="DocumentContent"/> contains Meridian helpers to populate file content from specified file path.
    /// </summary>
    public static class DocumentContent
    {
        #region BCDocument Extensions

        /// <summary>
        /// Load a file into document. Internally, the original document will be checked-out and checked-in back silently.
        /// </summary>
        /// <param name="document">
        /// The target document.
        /// </param>
        /// <param name="filePath">
        /// The file being used to update the document.
        /// </param>
        public static void LoadContent(this BCDocument document, string filePath)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            using (BCDocumentUI documentUI = new BCDocumentUI(document))
            {
                // The option is set before LoadFromFile so that it applies to this load.
                documentUI.Options = StorageOptionFlags.NoAutoCheckin;
                documentUI.LoadFromFile(filePath);
            }
        }

        /// <summary>
        /// Saves document content into the specific file path.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="filePath">
        /// The target file path.
        /// </param>
        public static void SaveContent(this BCDocument document, string filePath)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            using (BCDocumentUI documentUI = new BCDocumentUI(document))
            {
                documentUI.SaveToFile(filePath);
            }

            // The saved file's attributes are reset to Normal, clearing flags such as read-only.
            // This lets the copy be deleted or overwritten later.
            var fileInfo = new FileInfo(filePath);
            if (fileInfo.Exists)
            {
                fileInfo.Attributes = FileAttributes.Normal;
            }
        }

        /// <summary>
        /// Copies file content from source document to the target document.
        /// The file content is copied one way by saving existing file into temp directory and loading from temp new copied file.
        /// </summary>
        /// <param name="target">
        /// The target document.
        /// </param>
        /// <param name="source">
        /// The source document.
        /// </param>
        public static void CopyContentFrom(this BCDocument target, BCDocument source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            // The temp file name comes from the source display name. The file is deleted in
            // finally even when saving or loading fails.
            string tempFile = source.DisplayName.GetTempFilePath();
            try
            {
                // Copy main file.
                source.SaveContent(tempFile);
                target.LoadContent(tempFile);
            }
            finally
            {
                tempFile.SafeDeleteFile();
            }
        }

        /// <summary>
        /// Publish the content of specific file into "target" document.
        /// </summary>
        /// <param name="workItem">
        /// The publish work item.
        /// </param>
        /// <param name="contentFilePath">
        /// The file path of document
        /// </param>
        /// <param name="copyHybridParts">Copy hybrid parts if true.</param>
        /// <param name="source">
        /// The source file.
        /// </param>
        /// <param name="target">
        /// The target file.
        /// </param>
        /// <param name="log">
        /// The method being used to log messages.
        /// </param>
        public static void PublishContent(this PublishWorkItem workItem, string contentFilePath, bool copyHybridParts, BCDocument source, BCDocument target, Action<string> log)
        {
            // source is not checked. It is used only for a hybrid target with copyHybridParts set,
            // and a null or non-hybrid source takes the work-item branch.
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            log(string.Format(DmsMeridianResources.Log_LoadDocumentContent, contentFilePath));
            // The main content is loaded before any hybrid part is touched.
            target.LoadContent(contentFilePath);

            // Copy hybrid document parts.
            if (target is BCHybridMainDocument && copyHybridParts)
            {
                log(DmsMeridianResources.Log_CopyHybridDocument);
                BCHybridMainDocument mainSource = source as BCHybridMainDocument;
                if (mainSource != null)
                {
                    // Internally, some actions are taken to report Revit models. 
                    // The action will destroy the hybrid-parts of the post-edited revit model and repalace them with brand-new ones.
                    // A hybrid-part can be destroyed and a new one with the same name can be created; in this case, this documentUI contains the brand-new hybrid-part.
                    BCHybridMainDocument mainTarget = (BCHybridMainDocument)target;
                    BCReadOnlyCollection<BCHybridPartDocument> existingHybridParts = mainTarget.HybridParts();
                    foreach (BCHybridPartDocument sourceHybridPart in mainSource.HybridParts())
                    {
                        log(string.Format(DmsMeridianResources.Log_CopyHybridPart, sourceHybridPart.DisplayName));

                        // Parts are matched by display name. A target part with the same name is
                        // overwritten, otherwise a new part is created. Target parts with no
                        // source counterpart are left as they are.
                        var targetHybridPart = existingHybridParts.Contains(sourceHybridPart.DisplayName) ? existingHybridParts[sourceHybridPart.DisplayName] : mainTarget.NewHybridPart(sourceHybridPart.DisplayName);
                        targetHybridPart.CopyContentFrom(sourceHybridPart);
                    }
                }
                else
                {
                    // With no hybrid source document, parts come from the work item's content
                    // files, matched by FileName and loaded from FullPath.
                    BCHybridMainDocument mainTarget = (BCHybridMainDocument)target;
                    BCReadOnlyCollection<BCHybridPartDocument> existingHybridParts = mainTarget.HybridParts();
                    foreach (DmsContentInfo hybridPartContent in workItem.Content.HybridParts)
                    {
                        log(string.Format(DmsMeridianResources.Log_CopyHybridPart, hybridPartContent.FileName));

                        var targetHybridPart = existingHybridParts.Contains(hybridPartContent.FileName)
                            ? existingHybridParts[hybridPartContent.FileName] : mainTarget.NewHybridPart(hybridPartContent.FileName);
                        targetHybridPart.LoadContent(hybridPartContent.FullPath);
                    }
                }
            }
        }
        #endregion

        #region Document thumbnail

        /// <summary>
        /// Refresh document thumbnail for the document
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="secondsTimeout">The seconds timeout.</param>
        /// <param name="workingDirectory">The working directory.</param>
        /// <param name="log">The action used to log messages.</param>
        public static void RefreshThumbnail(this BCDocument document, int secondsTimeout, string workingDirectory, Action<string> log)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            log(DmsMeridianResources.Log_RefreshThumbnail);

            // Thumbnail failures are logged with their stack trace and never rethrown.
            try
            {
                workingDirectory = Path.Combine(workingDirectory, "MeridianThumbnail");
                DirectoryEx.CreateEmptyDirectory(workingDirectory);
                string thumbnailFile = ThumbnailFromDocument(document, workingDirectory, log);
                // Success is judged only by whether the jpg exists afterwards.
                if (File.Exists(thumbnailFile))
                {
                    var thumbnailContent = File.ReadAllBytes(thumbnailFile);
                    FenveTor.MeridianProxy.Supports.DocumentContent.WriteThumbnail(document, thumbnailContent);
                    log(DmsMeridianResources.Log_RefreshThumbnailCompleted);
                    return;
                }
                log(DmsMeridianResources.Log_RefreshTumbnailFailed);
            }
            catch (Exception e)
            {
                log(string.Format(DmsMeridianResources.Log_RefreshTumbnailFailed, e.Message));
                log(e.StackTrace);
            }
        }

        /// <summary>
        /// Tries the cached local file without syncing first. If that throws, it syncs, and it
        /// rethrows the original exception only when the synced file is absent. If no thumbnail
        /// results, it retries once from the rendition.
        /// </summary>
        private static string ThumbnailFromDocument(BCDocument document, string workingDirectory, Action<string> log)
        {
            string sourceFile = string.Empty;
            using (BCDocumentUI documentUI = new BCDocumentUI(document))
            {
                try
                {
                    sourceFile = documentUI.Location(CacheSyncKind.NoSync);
                }
                catch(Exception ex)
                {
                    log(ex.Message);
                    sourceFile = documentUI.Location(CacheSyncKind.Sync);
                    if (!File.Exists(sourceFile))
                        throw;
                }
            }
            string thumbnailFile = ThumbnailFromFile(sourceFile, workingDirectory, log);
            if (!File.Exists(thumbnailFile))
            {
                // Retry using the rendition of the document.
                log("Retry using rendition");
                using (BCDocumentUI documentUI = new BCDocumentUI(document))
                {
                    sourceFile = documentUI.Rendition;
                }

                // If the rendition is empty or missing, the first, nonexistent thumbnail path is
                // returned and the caller logs the failure.
                if (!string.IsNullOrWhiteSpace(sourceFile) && File.Exists(sourceFile))
                {
                    thumbnailFile = ThumbnailFromFile(sourceFile, workingDirectory, log);
                }
            }
            return thumbnailFile;
        }

        private static string ThumbnailFromFile(string sourceFile, string workingDirectory, Action<string> log)
        {
            // For example, source "Plan.dwg" gives "Plan.jpg" in workingDirectory.
            var convertedFile = Path.Combine(workingDirectory, Path.GetFileName(sourceFile));
            convertedFile = Path.ChangeExtension(convertedFile, "jpg");
            // When hosted, the tool reads a copy named "<name>-thumbnail" in workingDirectory. The
            // jpg name still comes from the original file name. File.Copy throws if that copy
            // already exists.
            if (Nebula.Custom.IsHosted)
            {
                var renamedFile = sourceFile;
                sourceFile = Path.Combine(workingDirectory, Path.GetFileName(sourceFile) + "-thumbnail");
                File.Copy(renamedFile, sourceFile);
            }

            ThumbnailTool thumbnailTool = new ThumbnailTool();
            thumbnailTool.CreateThumbnail(sourceFile, convertedFile, 300, 200, log);
            return convertedFile;
        }

        #endregion
    }
}
