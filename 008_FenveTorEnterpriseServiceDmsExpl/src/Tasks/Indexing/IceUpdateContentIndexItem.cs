/*
 * Work item for one document to index: its id, a name filled in during processing, and whether
 * failed content should get empty index records.
 */
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Indexing
{
    public class IceUpdateContentIndexItem : WorkItemBase
    {
        public IceUpdateContentIndexItem(string documentID, string sourceName, bool useEmptyRecordWhenFailed)
            : base(sourceName)
        {
            IceDocumentID = documentID;
            UseEmptyRecordWhenFailed = useEmptyRecordWhenFailed;
        }

        public string IceDocumentID { get; private set; }
        public string IceDocumentName { get; set; }
        public bool UseEmptyRecordWhenFailed { get; private set; }

        public string SourceName => Data?.ToString() ?? string.Empty;

        protected override string GetWorkItemDescription()
        {
            // For example, "Drawing A (123)". Before processing sets the name, it reads " (123)".
            return string.Format("{0} ({1})", IceDocumentName, IceDocumentID);
        }
    }
}
