/*
 * Gathers the files and content facts that publishing needs for a Meridian document: its
 * rendition, its redlines, its hotspot and thumbnail streams, and the content stream of a document
 * or hybrid part. Each method writes or moves its file into a working directory the caller has
 * already created, and returns a path, or an empty string or null when there is nothing to
 * publish. GetContentStream does not copy data: it asks the COM storage for the stream's physical
 * name and keeps the part after the datastore folder, so callers can locate the file under the
 * stream service root. That root comes from GetMeridianContentPath through the registry helper,
 * and it also locates the full-text index files that GetFtiTextFromAmiFile reads.
 */
namespace FenveTor.EnterpriseService.Dms.Meridian.Supports
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Xml;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
    using FenveTor.EnterpriseService.Dms.Meridian.Properties;
    using FenveTor.EnterpriseService.Dms.Meridian.Publishing;
    using FenveTor.IxvoRa.Interop.AMEdm;
    using FenveTor.IxvoRa.Meridian.Client;
    using FenveTor.IxvoRa.Meridian.Server;
    using FenveTor.Publisher;
    using FenveTor.Publisher.Metadata;
    using FenveTor.Supports;
    using Meridian = FenveTor.IxvoRa.Meridian;

    public static class MeridianContentHelper
    {
        /// <summary>
        /// Get rendition file (or its file path) of the specified document
        /// </summary>
        /// <param name="targetDirectory">The saved directory</param>
        /// <param name="documentUtil">the sepcifed document</param>
        /// <param name="revision">MERIDIAN document, the rendition is fetched for</param>
        /// <param name="log">Logget action</param>
        /// <param name="fileNameOnly">returns file name, only; Otherwise the full path is returned. </param>
        /// <param name="PublishOutdated">Publish outdated rendition</param>
        /// <returns>rendition file or its name</returns>
        internal static string GetRenditionFilePath(string targetDirectory, BCDocumentUI documentUtil, BCDocument revision, Action<string> log, bool fileNameOnly, bool PublishOutdated)
        {
            string docFilePath = string.Empty;
            RenditionStatusKind renditionStatus = documentUtil.RenditionStatus;
            // && binds tighter than ||, so a rendition is used when its status is Update, or when
            // it is OutOfDate and PublishOutdated is set; every other status falls to the else
            // branch and yields an empty string.
            if (renditionStatus == RenditionStatusKind.Update ||
                PublishOutdated && renditionStatus == RenditionStatusKind.OutOfDate)
            {
                var propertyNames = new[] { "BCRenditionPropertySet._FORMAT" };

                // LoadPropertyValues returns one value per requested name, so element 0 is the
                // rendition's format, which is used below as the file extension.
                var renditionExtentionName = Convert.ToString(
                    ((object[])revision.Repository.LoadPropertyValues(revision, propertyNames))[0]);
                if (string.IsNullOrEmpty(renditionExtentionName))
                {
                    renditionExtentionName = "pdf";
                    // Use default
                    log(string.Format(DmsMeridianResources.Log_UseDefaultRenditionFormat, renditionExtentionName));
                }
                else
                {
                    log(string.Format(DmsMeridianResources.Log_RenditionFormat, renditionExtentionName));
                }

                // get filename only. preprocess queue directory was already created.
                // next step, this file should be copied to the targetfolder.
                if (fileNameOnly)
                {
                    // Nothing is copied in this mode: the name is the display name with its
                    // extension swapped, so "Plan.dwg" with format "PDF" gives "Plan.pdf".
                    return Path.ChangeExtension(revision.DisplayName, renditionExtentionName.ToLower());
                }

                log(DmsMeridianResources.Log_SaveDocumentRenditionContent);
                var tempFile = Copy2TempFile(targetDirectory, documentUtil.Rendition);
                log(string.Format(DmsMeridianResources.Log_SavedContentPath, tempFile));
                // Use rest-api for reading. the filename and extension are important.
                docFilePath = Path.ChangeExtension(tempFile, renditionExtentionName.ToLower());
                // The copy keeps the rendition's own file name, so it is renamed here to carry the
                // format extension; for example a copy "X.tmp" with format "PDF" ends as "X.pdf".
                File.Move(tempFile, docFilePath);
            }
            else
            {
                log(string.Format(DmsMeridianResources.Log_DocumentRenditionState, documentUtil.RenditionStatus));
                docFilePath = string.Empty;
            }

            return docFilePath;
        }

        /// <summary>
        /// Get document pysical file path
        /// </summary>
        /// <param name="targetDirectory">Saved Directory</param>
        /// <param name="repository">Datastore</param>
        /// <param name="objectID">Document.ID</param>
        /// <param name="log">log action</param>
        /// <returns></returns>
        internal static string GetDocumentFilePathByID(string targetDirectory, BCRepository repository, string objectID, Action<string> log)
        {
            try
            {
                // Any ID that does not resolve to a document falls through and returns an empty
                // string, just as a failure caught below does.
                var bcDocument = repository.GetFSObject(objectID) as BCDocument;
                if (bcDocument != null)
                {
                    using (var bcDocumentUI = new BCDocumentUI(bcDocument))
                    {
                        // The document's local file location is returned with Selective cache
                        // sync; the BCDocumentUI wrapper is disposed once the path is read.
                        return bcDocumentUI.Location(CacheSyncKind.Selective);
                    }
                }
            }
            catch (Exception exception)
            {
                //use logd. not attach file in attachment XML. publish job doesn't stop.
                log(exception.Message);
            }

            return string.Empty;
        }

        internal static List<string> GetRedlineFilePathsForRendering(BCDocumentUI documentUtil, string targetDirectory, Action<string> log)
        {
            // Rendering takes the document's own redlines, not the rendition redlines, and asks
            // for compound files to be split into their redline streams, so more than one path can
            // come back.
            return GetRedlineFilePaths(documentUtil, targetDirectory, false, true, log);
        }

        internal static string GetRedlineFilePathForPublishing(PublishWorkItem workItem, BCDocumentUI documentUtil, string targetDirectory, bool forRendition, CommonJobSettings commonJobSettings, Action<string> log)
        {
            // Publishing does not extract compound files, so the list holds at most the one moved
            // redline file.
            var paths = GetRedlineFilePaths(documentUtil, targetDirectory, forRendition, false, log);
            if (!paths.Any())
            {
                return null;
            }

            return paths.First();
        }

        private static List<string> GetRedlineFilePaths(BCDocumentUI documentUtil, string targetDirectory, bool saveRenditionRedlines, bool extractCompoundFile, Action<string> log)
        {
            var result = new List<string>();
            {
                // Returns early when the chosen kind of redlines is absent: rendition redlines
                // when saveRenditionRedlines is set, document redlines otherwise.
                if (saveRenditionRedlines && !documentUtil.HasRenditionRedlines ||
                    !saveRenditionRedlines && documentUtil.IsRedlinesEmpty)
                {
                    return result;
                }

                log(DmsMeridianResources.Log_SaveRedlineContent);

                string redlinesFile;
                // The target name is built from the sanitized display name; only the extension
                // below tells the two kinds apart, ".rendred" for rendition redlines and ".red"
                // for document redlines.
                string fileName = Path.Combine(targetDirectory, PublishPath.GetSafeFileName(documentUtil.Document.DisplayName));
                if (saveRenditionRedlines)
                {
                    redlinesFile = documentUtil.RenditionRedlines;
                    fileName = Path.ChangeExtension(fileName, "rendred");
                }
                else
                {
                    redlinesFile = documentUtil.RedlinesFile;
                    fileName = Path.ChangeExtension(fileName, "red");
                }

                if (!File.Exists(redlinesFile))
                {
                    return result;
                }

                // preprocess queue directory was already created.
                CommonEnterpriseServiceExtensions.SafeDeleteFile(fileName);
                // The redline file is moved, not copied, so it leaves its temporary location; any
                // older file of the same name is deleted just before, since File.Move fails when
                // the destination exists.
                File.Move(redlinesFile, fileName);
                log(string.Format(DmsMeridianResources.Log_SavedRedlineContentPath, fileName));

                // Without extraction the moved file itself is the single result.
                if (!extractCompoundFile)
                {
                    result.Add(fileName);
                    return result;
                }
                // Compound file
                if (CompoundFile.IsCompoundFile(fileName))
                {
                    log(string.Format(DmsMeridianResources.Log_RedlinesExtractStream, fileName));
                    // The extracted redline files are written beside the moved compound file, and
                    // only their paths are returned, not the compound file.
                    var files = CompoundFile.ExtractRedlines(fileName, Path.GetDirectoryName(fileName));
                    result.AddRange(files);
                    return result;
                }

                // A file that is not a compound file stays in the directory but is left out of the
                // result, so the caller receives an empty list.
                log(string.Format(DmsMeridianResources.Log_RedlinesNotCompoundFile, fileName));
                return result;
            }
        }

        internal static string GetHotspotFilePath(PublishWorkItem workItem, BCDocumentUI documentUtil, string targetDirectory, bool forRendition, CommonJobSettings commonJobSettings, Action<string> log)
        {
            if (!forRendition)
            {
                // The "AsTag" stream becomes a file named after the document with "AsTag" as its
                // extension; rendition hotspots are rejected below.
                return WriteStream2File("AsTag", targetDirectory, documentUtil);
            }

            // Not supported PDF.
            throw new NotSupportedException("Hotspots for Rendition");
        }

        internal static string GetThumbnailFilePath(PublishWorkItem workItem, BCDocumentUI documentUtil, string targetDirectory, bool forRendition, CommonJobSettings commonJobSettings, Action<string> log)
        {
            if (!forRendition)
            {
                // The "THUMBNAIL" stream is written the same way as hotspots, and rendition
                // thumbnails are rejected below as well.
                return WriteStream2File("THUMBNAIL", targetDirectory, documentUtil);
            }

            //Not supported PDF.
            throw new NotSupportedException("Thumbnail for Rendition");
        }

        internal static DmsContentInfo GetHybridPartInfo(PublishWorkItem workItem, BCHybridPartDocument part, string streamRootPath, string targetFolder, BCDocument bcRevision, Action<string> log)
        {
            DmsContentInfo result = null;
            // A null part gives a null result; otherwise the size starts as the part's reported
            // size and is replaced by the measured size when one is found.
            if (part != null)
            {
                result = new DmsContentInfo();
                result.FileName = part.DisplayName;
                result.FileSize = (long)part.Size;
                // In file mode the part must already sit in targetFolder under its display name,
                // and a missing file stops the work item with an exception; in reference mode only
                // the stream's relative path and size are recorded.
                if (!workItem.WorkItemOptions.UseContentReference)
                {
                    //Get content as file
                    var filePath = Path.Combine(targetFolder, part.DisplayName);
                    if (!File.Exists(filePath))
                    {
                        log(string.Format("No Content for hybrid part. {0},{1}", part.DisplayName, part.ID));
                        throw new InvalidOperationException(string.Format("No Content for hybrid part. {0},{1}", part.DisplayName, part.ID));
                    }

                    var fileInfo = new FileInfo(filePath);
                    result.FullPath = fileInfo.FullName;
                    result.FileSize = fileInfo.Length;
                }
                else
                {
                    // StreamService.  Copy to ftfs\documents absolute path
                    var dmsContentInfo = GetContentStream(part, streamRootPath, false, false, false);
                    if (dmsContentInfo != null)
                    {
                        result.RelativeStreamPath = dmsContentInfo.RelativeStreamPath;
                        result.FileSize = dmsContentInfo.FileSize;
                    }
                }
            }

            return result;
        }

        private static string GetFtiTextFromAmiFile(string streamRootPath, string relativeStreamPath, bool amiRequired)
        {
            if (!Directory.Exists(streamRootPath))
            {
                return string.Empty;
            }

            // The index files live under "fti" below the stream root, unless the first line of
            // fti\redirect.txt names another directory.
            var ftfsDocPath = Path.Combine(streamRootPath, "fti");
            string redirectFile = Path.Combine(ftfsDocPath, "redirect.txt");
            if (File.Exists(redirectFile))
            {
                var redirectFileContents = File.ReadAllLines(redirectFile);
                if (redirectFileContents.Length != 0)
                {
                    ftfsDocPath = redirectFileContents[0].Trim();
                }
            }

            // make stream file path
            var streamFilePath = relativeStreamPath.TrimStart(new[] { '\\', '/' });

            // make FTI Content path
            var amiFilePath = Path.Combine(ftfsDocPath, streamFilePath + ".ami");
            var sourceFilePath = Path.Combine(streamRootPath, streamFilePath);
            if (!File.Exists(amiFilePath))
            {
                if (amiRequired)
                {
                    throw new InvalidOperationException("GetFtiTextFromAmiFile:NotFound");
                }

                return string.Empty;
            }

            // An index file older than the content file it describes is treated like a missing
            // one: an exception when amiRequired is set, empty text otherwise.
            if (File.Exists(sourceFilePath) && File.GetLastWriteTimeUtc(amiFilePath) < File.GetLastWriteTimeUtc(sourceFilePath))
            {
                //old version or invalid ami
                if (amiRequired)
                {
                    throw new InvalidOperationException("GetFtiTextFromAmiFile:Outdated");
                }

                return string.Empty;
            }

            //Read shape-index file
            var xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            var result = "";
            xmldoc.Load(amiFilePath);
            // Only the first AMFT:Content element is read; when there is none the indexer yields
            // null and the method returns an empty string.
            XmlNode metaInfomationNode = xmldoc.GetElementsByTagName("AMFT:Content")[0];
            if (metaInfomationNode != null)
            {
                result = metaInfomationNode.InnerText;
            }
            return result;
        }

        /// <summary>
        /// Get content info of the CADDocument
        /// </summary>
        /// <param name="revision">BCDocument，the content is fetched.</param>
        /// <param name="streamRootPath">Meridian Content root</param>
        /// <param name="forRendition">Document or Rendition?</param>
        /// <param name="includeFti">Fty text is returned, as well</param>
        /// <param name="amiRequired">Stream root must be exist.</param>
        /// <returns>Content information of the fetched Document. Container path and relative path(document) are returned.</returns>
        internal static DmsContentInfo GetContentStream(BCDocument revision, string streamRootPath, bool forRendition, bool includeFti, bool amiRequired)
        {
            var result = new DmsContentInfo();

            string guid;
            var repo = revision.Repository;
            Guid guidObj = new Guid(repo.RootObjectID);
            // Format "D" puts the last hyphenated group at index 24, so this takes its first four
            // hex digits in upper case; for a root ID ending in "-0056789abcde" the key is "0056".
            guid = guidObj.ToString("D").Substring(24, 4).ToUpper();

            System.Runtime.InteropServices.ComTypes.STATSTG statSource = new System.Runtime.InteropServices.ComTypes.STATSTG();
            IStream sourceStream = null;
            try
            {
                try
                {
                    if (forRendition)
                    {
                        var renditionCADDocument = revision.UnderlyingObject as FenveTor.IxvoRa.Interop.AMEdm.IAMDocument12;
                        if (renditionCADDocument != null)
                        {
                            // Rendition content is read only through IAMDocument12; if the object
                            // does not support it the stream stays null and the method returns
                            // null.
                            sourceStream = renditionCADDocument.GetStream(renditionCADDocument.RenditionStorage, 0) as IStream;
                        }
                    }
                    else
                    {
                        var cadDocument = revision.UnderlyingObject as FenveTor.IxvoRa.Interop.AMEdm.IAMDocument8;
                        sourceStream = cadDocument.GetStream(cadDocument.ContentStorage, 0) as IStream;
                    }
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Failed to locate content file for: " + revision.Path, ex);
                }

                if (sourceStream == null)
                {
                    return null;
                }

                // Flag 0 is STATFLAG_DEFAULT, which fills pwcsName; the name and size are copied
                // into the struct before the stream is released in the finally block.
                sourceStream.Stat(out statSource, 0);
            }
            finally
            {
                // Runs on every path, including the early null return and the wrapped exception,
                // so the COM stream is never held after this block.
                SafelyReleaseObject(sourceStream);
            }

            var fullName = statSource.pwcsName.ToUpper();
            // The name is upper-cased to match the upper-case key; with key "0056" the search is
            // for "\0056\", and if that fails, for "\56\" with leading zeros trimmed.
            int pathPosition = fullName.IndexOf(string.Format("\\{0}\\", guid));
            if (pathPosition < 0)
            {
                pathPosition = fullName.IndexOf(string.Format("\\{0}\\", guid.TrimStart(new[] { '0' })));
                if (pathPosition < 0)
                {
                    throw new InvalidOperationException("Invalid stream path. " + fullName + " ; " + guid);
                }
            }

            // Relative path part of the stored CADDCocument
            result.RelativeStreamPath = fullName.Substring(pathPosition);

            // data size
            result.FileSize = statSource.cbSize;

            // includeFti
            if (includeFti)
            {
                // FTI text is looked up from the upper-cased relative path, so its file checks
                // rely on the file system ignoring case.
                result.FtiText = GetFtiTextFromAmiFile(streamRootPath, result.RelativeStreamPath, amiRequired);
            }

            return result;
        }

        /// <summary>
        /// Copy the source file into the target directory, replacing an existing file.
        /// </summary>
        /// <param name="targetDirectory">preprocess queue directory</param>
        /// <param name="sourceFile"></param>
        /// <returns></returns>
        internal static string Copy2TempFile(string targetDirectory, string sourceFile)
        {
            string filePath;
            // The copy keeps the source file's name after sanitizing, and any existing file of
            // that name is removed because File.Copy without overwrite throws when the target
            // exists.
            filePath = Path.Combine(targetDirectory, PublishPath.GetSafeFileName(Path.GetFileName(sourceFile)));
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            File.Copy(sourceFile, filePath);
            return filePath;
        }

        /// <summary>
        /// Get "Content" directory of the specified Meridian Datastore
        /// </summary>
        internal static string GetMeridianContentPath(string machineName, string datastoreName, out string errorMessage)
        {
            errorMessage = string.Empty;

            try
            {
                // Check the datastore existence.
                using (BCRepository rep = new BCRepository(datastoreName, machineName))
                {
                    // Opening the repository and its vault link confirms the datastore can be
                    // reached and gives the datastore name used as the registry key.
                    string dsName = new Meridian.Client.BCVaultLink(rep).DataStoreName;
                    // Read content from the following RegistryKey.
                    // @"Teldavio\AutoManager Meridian\CurrentVersion\Installed DataStores\<DataStore>\StreamService":"RootPath"
                    return RegistryHelperMeridian.GetMeridianContentPathRegValue(machineName, dsName);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through errorMessage instead of being thrown, and the
                // method then returns an empty string.
                errorMessage = ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Write the specified document stream to Read-Only file.
        /// </summary>
        /// <param name="streamName">Write document stream</param>
        /// <param name="workingDirectory">the specified directory</param>
        /// <param name="documentUtil">the specified document.</param>
        /// <returns>The written-file path</returns>
        private static string WriteStream2File(string streamName, string workingDirectory, BCDocumentUI documentUtil)
        {
            // The stream name becomes the file extension: a document displayed as "Plan.dwg" with
            // stream "AsTag" is written as "Plan.AsTag".
            string hstFile = Path.ChangeExtension(Path.Combine(workingDirectory, PublishPath.GetSafeFileName(documentUtil.Document.DisplayName)), streamName);
            if (File.Exists(hstFile))
            {
                File.Delete(hstFile);
            }

            // GetStreamFile hands back a temporary file, which is moved into place; a null result
            // means the stream was not there and the caller gets an empty string.
            var hstFileTemp = documentUtil.GetStreamFile(streamName);
            if (hstFileTemp != null)
            {
                File.Move(hstFileTemp, hstFile);
                return hstFile;
            }

            return string.Empty;
        }

        /// <summary>
        /// Teminate the reference of the passsed object.
        /// </summary>
        /// <param name="obj">COM Object reference</param>
        private static void SafelyReleaseObject(object obj)
        {
            if (obj != null)
            {
                try
                {
                    // FinalReleaseComObject drops every reference the runtime wrapper holds, and
                    // any exception is swallowed so that a release in a finally block never hides
                    // the original error.
                    Marshal.FinalReleaseComObject(obj);
                }
                catch (Exception)
                {
                }
                finally
                {
                    obj = null;
                }
            }
        }
    }
}
