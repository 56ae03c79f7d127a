namespace FenveTor.Hyperion.LocalDtos.Common
{
    using FenveTor.Explorer.Common.BusinessObjects;

    /// <summary>
    /// A collection or data package as the client's collection grids and dialogs read it: the
    /// collection's fields, its type and status by name (as the client sends them back in its
    /// filters) and its owner by name.
    /// </summary>
    public static class CollectionDto
    {
        public static object ToJSON(StaticCollection collection)
        {
            return new
            {
                collection.ID,
                Type = collection.Type.ToString(),
                Status = collection.Status.ToString(),
                collection.Name,
                collection.Description,
                collection.Options,
                collection.Created,
                Owner = collection.Owner?.Name,
                collection.JobName,
                collection.JobDisplayName,
                collection.Recipient,
                collection.Processed,
                collection.IncludeContent,
                collection.IncludeSource,
                collection.IncludeRendition,
                collection.Shared,
                collection.CanDelete,
                collection.CanChangeSharedStatus,
                collection.DocumentCount,
                collection.ObjectTagCount,
                collection.ManifestName,
                collection.Note,
                collection.FinalURLs,
                collection.ProjectID,
                collection.ProjectName
            };
        }
    }
}
