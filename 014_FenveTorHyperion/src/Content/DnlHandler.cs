namespace FenveTor.Hyperion.Content
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Hyperion.Business;
    using FenveTor.Hyperion.Business.WebCache;

    /// <summary>
    /// Download support: where a downloaded document goes in the download folder tree
    /// (repository folder, then the document's folders from the area root down) and which
    /// content comes with it.
    /// </summary>
    public partial class DnlHandler
    {
        /// <summary>
        /// The top folder of a download: the document's repository name, with the characters a
        /// file name cannot hold replaced by '_'.
        /// </summary>
        public static string GetDocumentRepositoryFolderName(Document doc)
        {
            string name = doc.RepositoryName ?? string.Empty;
            return new string(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());
        }

        /// <summary>
        /// The folder of a document in the download: the repository folder followed by the names
        /// of the folder hierarchy, the area's root folder first, joined by backslashes. Just the
        /// repository folder when the document has no folder.
        /// </summary>
        public static string GetDocumentFolderPath(ViewLayout view, string repositoryFolder, string parentFolderID)
        {
            var names = new List<string> { repositoryFolder ?? string.Empty };
            names.AddRange(ExplorerFacade.ExplorerService(view).GetFolderHierarchy(view.RepositoryName, parentFolderID).Select(f => f.Name));
            return string.Join(@"\", names);
        }

        /// <summary>
        /// The native content items of the documents that the revision refers to (its outgoing
        /// references; with partsOnly, only those whose reference type makes them part of it),
        /// each placed in its own document's folder.
        /// </summary>
        public static List<ContentItem> GetReferencedContentItems(ViewLayout view, string repositoryFolder, string revisionID, bool partsOnly)
        {
            var result = new List<ContentItem>();
            var references = ExplorerFacade.ExplorerService(view).GetDocumentReferences(view.RepositoryName, view.PreconditionID, string.Empty, revisionID,
                                                                                       null, partsOnly, ReferenceDirection.OutGoing, null, null, null, 0, -1);
            foreach (var reference in references.Items)
            {
                var doc = reference.Document;
                var ci = ExplorerFacade.GetDocumentRevisionContentItemForView(view, doc.ID, doc.RevisionID, ContentType.Native, null, true);
                if (ci != null)
                {
                    ci.RelativeStreamPath = GetDocumentFolderPath(view, repositoryFolder, doc.ParentFolderID);
                    result.Add(ci);
                }
            }
            return result;
        }
    }
}
