/*
 * Serves a site cache preload client: it reports whether a named repository is usable, lists
 * non-template document queries as preload collections, and pages through the documents of one
 * collection. Each document becomes a revision record whose source, rendition and hybrid part
 * content items are turned into relative download links by GetContentUrl and FormatContentUrl. The
 * count method asks for page 0 of size 0 and reads only the total row count. All calls go through
 * ExplorerServerHelper services, and the only state shared between calls is the static log folder
 * that WriteLog caches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using Microsoft.Win32;
using Document = FenveTor.Explorer.Common.BusinessObjects.Document;
using ContentItem = FenveTor.Explorer.Common.BusinessObjects.ContentItem;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;

namespace FenveTor.EnterpriseService.Dms.Explorer.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class BCSiteCacheContentService : EnterpriseServiceBase, IBCSiteCacheContentService
    {
        /// <summary>
        /// Base name of the log file; WriteLog builds the path as the folder, a backslash, this
        /// name and ".log".
        /// </summary>
        private static string _title = "MeridianExplorerPreLoad";
        /// <summary>
        /// Key under HKEY_LOCAL_MACHINE that WriteLog reads to find the log folder.
        /// </summary>
        const string _ServerKeyHKLM = @"Software\Teldavio\AutoManager Meridian\CurrentVersion\Server";
        /// <summary>
        /// Cached log folder; while it is empty, every WriteLog call reads the registry again, and
        /// if the value is still missing the message is dropped.
        /// </summary>
        private static string _LogDetails = "";

        /// <summary>
        /// The name is matched case-insensitively and the first match wins; no match gives Error,
        /// while any upgrade, offline or unavailable flag gives UpgradeRequired, so callers cannot
        /// tell those four cases apart.
        /// </summary>
        public Contracts.Dms.CydetorRepositoryState GetRepositoryState(string repositoryName)
        {
            var repo =
               ExplorerSystem.ExplorerServerHelper.ServerAdministrationService.GetRepositories(true, true).FirstOrDefault(r => r.Name.Equals(repositoryName, StringComparison.OrdinalIgnoreCase));

            if (repo == null)
                return CydetorRepositoryState.Error;

            if (repo.DatabaseUpgradeRequired || repo.SoftwareUpgradeRequired || repo.IsInOffline || repo.IsUnavailable)
                return CydetorRepositoryState.UpgradeRequired;
            else
                return CydetorRepositoryState.Available;
        }

        /// <summary>
        /// Template queries are left out, and only Name and DisplayName are copied into each
        /// result.
        /// </summary>
        public List<CydetorQuery> GetAllPreloadCollections(string repositoryName)
        {
            var result =
                ExplorerSystem.ExplorerServerHelper.ConfigurationService.GetAllDocumentQueries(repositoryName).Where(p =>!p.IsTemplateQuery)
                    .Select(
                        p => new CydetorQuery { Name = p.Name, DisplayName = p.DisplayName }).ToList();

            return result;
        }

        public int GetDocumentCountForPreloadCollection(string repositoryName, string collectionName)
        {
            // A page size of 0 asks for no items, so only ActualRowCount, the total, is used.
            var col = GetDocumentCollection(repositoryName, collectionName, 0, 0);
            return col.ActualRowCount;
        }

        public List<CydetorDocumentRevisionContent> GetDocumentsInPreloadCollection(string repositoryName, string collectionName, int pageIndex, int pageSize)
        {

            // Paging values go to the publish service unchanged; each returned document then costs
            // one content item lookup in ConvertDocument.
            var result = GetDocumentCollection(repositoryName, collectionName, pageIndex, pageSize)
                .Items.Select(d => ConvertDocument(repositoryName, d)).ToList();

            WriteLog("Read SiteCache Server log here ------------------------------------------>");
            // An empty message still writes a line that holds only the timestamp prefix.
            WriteLog("");            

            return result;
        }

        

        private FenveTor.Explorer.Common.BusinessObjects.Collections.DocumentCollection GetDocumentCollection(string repositoryName, string collectionName,
            int pageIndex, int pageSize)
        {
            var col = ExplorerSystem.ExplorerServerHelper.PublishService.GetDocumentsForSiteCache(repositoryName, collectionName, pageIndex, pageSize);

            return col;
        }

        private CydetorDocumentRevisionContent ConvertDocument(string repositoryName, Document document)
        {
            var result = new CydetorDocumentRevisionContent();
            // int.Parse throws FormatException if the revision ID is not numeric, which fails the
            // whole page.
            result.RevisionId = int.Parse(document.RevisionID);

            var contents = ExplorerSystem.ExplorerServerHelper.PublishService.GetDocumentContentItems(repositoryName, document.ID, document.RevisionID);
            // Only the first Source and the first Rendition are kept, while every hybrid part is
            // kept in its original order.
            var sourceContent = contents.FirstOrDefault(p => p.ContentType == FenveTor.Explorer.Common.BusinessObjects.ContentType.Source);
            var renditionContent = contents.FirstOrDefault(p => p.ContentType == FenveTor.Explorer.Common.BusinessObjects.ContentType.Rendition);
            var hybridParts = contents.Where(p => p.ContentType == FenveTor.Explorer.Common.BusinessObjects.ContentType.HybridPart).ToList();

            result.Source = GetContentUrl(repositoryName, sourceContent);
            result.Rendition = GetContentUrl(repositoryName, renditionContent);

            foreach (var hybridPart in hybridParts)
            {
                // GetContentUrl can return null, so HybridParts may hold null entries, just as
                // Source and Rendition may be null.
                result.HybridParts.Add(GetContentUrl(repositoryName, hybridPart));
            }

            return result;
        }

        /// <summary>
        /// Returns null for a null item, for data that is not a file, or for any content type other
        /// than the three handled; those three branches build the same item, so the type check only
        /// filters.
        /// </summary>
        private CydetorContentItem GetContentUrl(string repositoryName, ContentItem item)
        {
            if (item == null)
                return null;

            if (item.ContentDataType != FenveTor.Explorer.Common.BusinessObjects.ContentDataType.File)
                return null;

            if (item.ContentType == FenveTor.Explorer.Common.BusinessObjects.ContentType.Source)
            {
                return new CydetorContentItem { FileName = item.Name, DownloadUrl = this.FormatContentUrl(repositoryName, int.Parse(item.ID)), FileSize = item.Size };

            }
            else if (item.ContentType == FenveTor.Explorer.Common.BusinessObjects.ContentType.Rendition)
            {
                return new CydetorContentItem { FileName = item.Name, DownloadUrl = this.FormatContentUrl(repositoryName, int.Parse(item.ID)), FileSize = item.Size };
            }
            else if (item.ContentType == FenveTor.Explorer.Common.BusinessObjects.ContentType.HybridPart)
            {
                return new CydetorContentItem { FileName = item.Name, DownloadUrl = this.FormatContentUrl(repositoryName, int.Parse(item.ID)), FileSize = item.Size };
            }

            return null;
        }

        /// <summary>
        /// Example: repository "Eng" with content id 42 gives
        /// "/Content/SiteCacheHandler.ashx?Repository=Eng&amp;ContID=42"; the name is inserted as
        /// it is.
        /// </summary>
        private string FormatContentUrl(string repositoryName, int contentItemId)
        {
            // Site cache doesn't need ticket.
            return string.Format("/Content/SiteCacheHandler.ashx?Repository={0}&ContID={1}", repositoryName, contentItemId);
        }

        private static void WriteLog(string strMsg)
        {
            if (_LogDetails.Equals(""))
            {
                using (RegistryKey hklm = Registry.LocalMachine.OpenSubKey(_ServerKeyHKLM))
                {
                    if (hklm != null)
                    {
                        object o = hklm.GetValue("MeridianPreLoadLog");
                        if (o != null)
                        {
                            // Log file.
                            _LogDetails = o.ToString();
                        }

                        hklm.Close();
                    }
                }
            }
            if (_LogDetails.Equals(""))
                return;

            // Trailing backslashes are trimmed so that joining with "\\" does not double them;
            // "C:\Logs\" becomes "C:\Logs", and the file is "C:\Logs\" followed by the title and
            // ".log".
            if (_LogDetails.EndsWith("\\"))
                _LogDetails = _LogDetails.TrimEnd(new char[] { '\\' });

            string strFoldername = "\\", strFile = _LogDetails + strFoldername + _title + ".log";

            if (!File.Exists(strFile))
            {
                // File.Create returns an open stream, which is disposed at once so the handle does
                // not block the append; this step is outside the try, so its errors reach the
                // caller.
                File.Create(strFile).Dispose();
            }

            try
            {
                // Each line starts with the local time and " : - "; errors from the append itself
                // are swallowed.
                File.AppendAllText(strFile, string.Format("{0} : - ", DateTime.Now) + strMsg + Environment.NewLine);
                
            }
            catch
            {

            }
        }
    }
}
