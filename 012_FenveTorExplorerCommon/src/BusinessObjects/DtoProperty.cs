using FenveTor.Explorer.Common.BusinessObjects;

namespace FenveTor.Explorer.Common.BusinessObjects
{
    /// <summary>
    /// Exposes subset of system properties defined in FenveTor.
    /// </summary>
    public enum DtoProperty
    {
        /// <summary>
        /// Unique identifier.
        /// </summary>
        ID = 0,

        /// <summary>
        /// Item user readable name.
        /// </summary>
        Name = 1,

        /// <summary>
        /// The id of the revision where the item belongs to.
        /// </summary>
        RevisionID = 2,

        /// <summary>
        /// Indicates if the revision is latest in the current release.
        /// </summary>
        IsLatestRevision = 3,

        /// <summary>
        /// The date the revision was created.
        /// </summary>
        CreationDate = 4,

        /// <summary>
        /// The identifier of the working area.
        /// </summary>
        AreaID = 5,

        /// <summary>
        /// The identifier of the folder.
        /// </summary>
        FolderID = 6,

        /// <summary>
        /// The identifer of the parent document or object tag.
        /// </summary>
        ParentID = 7,

        /// <summary>
        /// Indicates whether the document or object tag has child references.
        /// </summary>
        HasChildren = 8,

        /// <summary>
        /// The identifier of the parent area where the item belongs.
        /// </summary>
        ParentAreaID = 9,

        /// <summary>
        /// The identifier of the root folder where the item belongs.
        /// </summary>
        RootFolderID = 10,

        /// <summary>
        /// Indicates whether is project or not.
        /// </summary>
        IsProject = 11,
        // Names the Explorer server (013) uses.
        AreaParentID = 12,
        Created = 13,
        Id = ID,
        IsCurrentRevision = 14,
        IsLatestRev = 15,
        ItemID = 16,
        ObjectTagID = 17,
        ObjectType = 18,
        ParentFolderID = 19,
        PrimaryValue = 20,
        RevisionParentDocumentID = 21,
        SystemPropertyAffected = 22,
        TagNumber = 23,
        // Names the DMS Explorer module (008) uses.
        IDENTITY = 24,
        TAGNAME = 25,
        // Name the web application (014 CommandsApi) uses: the title of an area.
        Title = 26,
        // Names the web application's grid data (014 ExplorerData) uses.
        SystemLinkToParentItemID = ParentID,
    }
}
