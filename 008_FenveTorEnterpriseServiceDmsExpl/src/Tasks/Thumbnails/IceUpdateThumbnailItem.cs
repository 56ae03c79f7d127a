/*
 * Work item for one document. The document ID and the fallback flag are fixed at construction; the
 * name is filled in later by IceThumbnailModule and used only in the description.
 */
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.Explorer.Common.BusinessObjects;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Thumbnails
{
	public class IceUpdateThumbnailItem : WorkItemBase
	{
        public IceUpdateThumbnailItem(string documentID, string sourceName, bool useEmptyThumbnailWhenFailed) : base(sourceName)
		{
			IceDocumentID = documentID;
            UseEmptyThumbnailWhenFailed = useEmptyThumbnailWhenFailed;
		}

		public string IceDocumentID { get; }

        /// <summary>
        /// Reads the base Data value, not the constructor argument, and returns an empty string
        /// when Data is null.
        /// </summary>
        public string SourceName
        {
            get
            {
                if (Data != null)
                    return Data.ToString();
                return string.Empty;
            }
        }

        public bool UseEmptyThumbnailWhenFailed { get; private set; }

        public string IceDocumentName { get; set; }

        protected override string GetWorkItemDescription()
		{
			return $"{IceDocumentName} ({IceDocumentID})";
		}
	}
}
