namespace FenveTor.Explorer.Common.BusinessObjects
{
    /// <summary>
    /// Subset of Meridian Enterprise system properties.
    /// </summary>
    public enum SystemProperty
    {
        /// <summary>
        /// Defines the root revision ID.
        /// </summary>
        RootID = 0x00000000,

        /// <summary>
        /// Represents the start date of the current version.
        /// <para>Note: You cannot alter the keyword, if you change it to anything else the system will not work</para> 
        /// </summary>
        StartDate = 0x1,

        /// <summary>
        /// Represents the unique ID.
        /// </summary>
        GlobalID = 0x2,

        /// <summary>
        /// Represents the revision ID.
        /// </summary>
        RevisionGlobalID = 0x3,

        /// <summary>
        /// Represents unique ID of the user who created the current version.
        /// </summary>
        CreatedByUserID = 0x4,

        /// <summary>
        /// Represents the name of the user who created the current version.
        /// </summary>
        CreatedByUserName = 0x5,

        /// <summary>
        /// Represents the unique ID of the user who modified the current version.
        /// </summary>
        ModifiedByUserID = 0x6,

        /// <summary>
        /// Represents the name of the user who modified the current version.
        /// </summary>
        ModifiedByUserName = 0x7,

        /// <summary>
        /// Represents the ID of the type.
        /// </summary>
        TypeID = 0x8,

        /// <summary>
        /// Represents the name of the type.
        /// </summary>
        TypeName = 0x9,

        /// <summary>
        /// Represents the display name of the type.
        /// </summary>
        TypeDisplayName = 0xa,

        /// <summary>
        /// Represents the file type.
        /// </summary>
        FileType = 0xb,

        /// <summary>
        /// Represents the sequential version number in the current release.
        /// </summary>
        RevisionNumber = 0xc,

        /// <summary>
        /// Represents the file size.
        /// </summary>
        FileSize = 0xd,

        /// <summary>
        /// Represents the name of the source.
        /// </summary>
        ImportSourceName = 0xe,

        /// <summary>
        /// Defines the unique ID of the source.
        /// </summary>
        ImportSourceID = 0xf,

        /// <summary>
        /// Defines the current state of the revision.
        /// </summary>
        RevisionState = 0x10,

        /// <summary>
        /// When client is in a change in progress mode, this represents if the document has changes to be applied.
        /// </summary>
        HasRevisionUnderChange = 0x11,

        /// <summary>
        /// Represents the presence of redlines to the item.
        /// </summary>
        HasRedlines = 0x12,

        /// <summary>
        /// Represents the presence of hot spots (Drawings only)
        /// </summary>
        HasHotspots = 0x13,

        /// <summary>
        /// Represents the presence of a rendition of the item.
        /// </summary>
        HasRendition = 0x14,

        /// <summary>
        /// This property is used to determine the copy state of a project (None,ActiveProjectCopy,ReleasedToMaster)
        /// </summary>
        ProjectCopyState = 0x15,

        /// <summary>
        /// This property is used to determine the amount of project copies exist on a revision.
        /// </summary>
        ProjectCopyCount = 0x16,

        /// <summary>
        /// Represents the last date modified.
        /// </summary>
        ModificationDate = 0x17,

        /// <summary>
        /// System incoming reference count.
        /// </summary>
        IncomingReferenceCount = 0x18,

        /// <summary>
        /// System outgoing reference count.
        /// </summary>
        OutgoingReferenceCount = 0x19,

        /// <summary>
        /// One of the system maintained read-only properties: total number of object tags that refer to the current item.
        /// </summary>
        RelatedItemCount = 0x1A,

        /// <summary>
        /// Represents the number of revisions in the current release.
        /// </summary>
        RevisionCount = 0x1B,

        /// <summary>
        /// Represents a user mapped property for the person who the current item should be routed to.
        /// </summary>
        ToDoPerson = 0x1C,

        /// <summary>
        /// Represents a user mapped property for the person the workflow comment will be emailed to.
        /// </summary>
        Manager = 0x1D,

        /// <summary>
        /// Represents a user mapped property for the person doing the action.
        /// </summary>
        ToDoAction = 0x1E,

        /// <summary>
        /// Represents a user mapped property to display workflow state.
        /// </summary>
        StateText = 0x1F,

        /// <summary>
        /// Is retrieving the last time the workflow attribute in the database was updated.
        /// </summary>
        StateChanged = 0x20,

        /// <summary>
        /// Represents a user mapped property to provide comments against routed documents.
        /// </summary>
        WFComment = 0x21,

        /// <summary>
        /// represents a part or a master object.
        /// </summary>
        MasterID = 0x22,
        /// <summary>
        /// Deprecated. Represents the name of the project the latest lock is performed (readonly).
        /// </summary>
        ProjectName = 0x23,

        /// <summary>
        /// Represents the locked in project area (Read-Only).
        /// </summary>
        LockAreaID = 0x24,

        /// <summary>
        /// Represents the revision ID of the master release (Master Only).
        /// </summary>
        MasterReleaseRevisionID = 0x25,

        /// <summary>
        /// Represents the original copied revision (Master only).
        /// </summary>
        MasterOriginalRevisionID = 0x26,

        /// <summary>
        /// Represents the original project name where the source of the item is locked out.
        /// </summary>
        MasterLockedInName = 0x27,

        /// <summary>
        /// One of the system maintained read-only properties: Represents the identifier of the revision containing
        /// the object tag which is related to the current document.
        /// </summary>
        RelatedObjectTagRevID = 0x28,

        /// <summary>
        /// One of the system maintained read-only properties: Represents the identifier of the revision containing
        /// the document which is related to the current object tag.
        /// </summary>
        RelatedDocumentRevID = 0x29,

        /// <summary>
        /// Represents revision identifier of the document where the current item has a reference.
        /// </summary>
        ReferenceInRevID = 0x2A,

        /// <summary>
        /// Represents revision identifier of the object tag where the currnet item has a reference.
        /// </summary>
        ReferenceOutRevisionID = 0x2B,
        
        /// <summary>
        /// Full path of the working area in a folder hierarchy.
        /// </summary>
        AreaPath = 0x2C,

        /// <summary>
        /// Unique identifier of the collection.
        /// </summary>
        CollectionID = 0x2D,

        /// <summary>
        /// Represents the XML text formatted logs.
        /// </summary>
        WorkflowLog = 0x2E,

        /// <summary>
        /// Represents the latest revision identifier of the document assosiated in the current object tag.
        /// </summary>
        DocumentNumber = 0x2F,

        /// <summary>
        /// Represents the latest revision identifier of the object tag which is associated in the current document.
        /// </summary>
        ObjectTagNumber = 0x30,

        /// <summary>
        /// Represents a property mapped by the administrator used to show the fact the project was modified.
        /// </summary>
        ProjectNumber = 0x31,

        /// <summary>
        /// Represents a property mapped to show the fact the lock status.
        /// </summary>
        LockStatus = 0x32,

        /// <summary>
        /// Represents a property mapped for my ToDo link.
        /// </summary>
        MyToDo = 0x33,

        /// <summary>
        /// deprecated.
        /// </summary>
        RenditionPageLayout = 0x34,

        /// <summary>
        /// Represents a system property to record the page size for a rendition.
        /// </summary>
        RenditionPageSize = 0x35,

        /// <summary>
        /// Represents a system property to record the orientation of a rendition.
        /// </summary>
        RenditionPageOrientation = 0x36,

        /// <summary>
        /// Represents a system property to record whether the rendition is color or black and white.
        /// </summary>
        RenditionRenderColor = 0x37,

        /// <summary>
        /// Represents a system properrty hold the Pen Setting File used in the creation of a rendition.
        /// </summary>
        RenditionPenSettingsFile = 0x38,

        /// <summary>
        /// Represents a system property to record whether the rendition is produced in in High, Medium or Low quality.
        /// </summary>
        RenditionPrintQuality = 0x39,

        /// <summary>
        /// Represents a retention property. The retention date. After the retention date this record can be removed from the system.
        /// </summary>
        RetentionExpirationDate = 0x3A,

        /// <summary>
        /// Represents a retention property, when the retention date is reached remove just the master copy and keep the meta data record.
        /// </summary>
        RetentionRemoveLocalCopy = 0x3B,

        /// <summary>
        /// Represents a retention property. The date to remove the document from the web. (This feature is not currently supported)
        /// </summary>
        RetentionRestrictedAccessDate = 0x3C,

        /// <summary>
        /// Deprecated use WorkflowState
        /// </summary>
        RetentionModified = 0x3D,

        /// <summary>
        /// Deprecated use WorkflowState
        /// </summary>
        RetentionModifiedBy = 0x3E,

        /// <summary>
        /// Deprecated use WorkflowState
        /// </summary>
        RenditionUpdated = 0x3F,

        /// <summary>
        /// Deprecated. Represents subset of system properties maintained for WF Revision State.
        /// </summary>
        WorkflowState = 0x40,

        /// <summary>
        /// True if there are active unresolved comments.
        /// </summary>
        HasActiveComment = 0x41,
        // Names the Explorer server (013) uses.
        AccessExpirationDate = 66,
        Area = 67,
        AreaProperties = 68,
        AreaType = 69,
        AreaTypeID = 70,
        AreaXML = 71,
        COLLECTIONID = 161,
        CommentCount = 72,
        CreatedByUser = 73,
        CreationDate = 74,
        CurVerNum = 75,
        DateTimeModified = 76,
        DisplayPath = 77,
        DocType = 78,
        DocumentRevisionID = 79,
        DocumentStoredDate = 80,
        FLD_NAME = 81,
        FLD_PROJECT_NAME = 82,
        FileName = 83,
        FinalDispositionDate = 84,
        FolderTagParentFolderTagID = 85,
        ID = 86,
        ImportID = 87,
        ImportPath = 88,
        ImportSource = 89,
        ImportSourceId = 162,
        IsLatestRevision = 90,
        IsMaster = 91,
        IsRevisionMaster = 92,
        LATESTVERSIONID = 93,
        LastModifyingUser = 94,
        LastModifyingUserID = 95,
        LastVersionDateTimeCreated = 96,
        Name = 97,
        OWNER_SOURCE_ID = 98,
        ObjId = 99,
        ObjectID = 100,
        ObjectTagRevisionID = 101,
        Parent = 102,
        PostmarkDate = 103,
        ProjectType = 104,
        REVISIONID = 105,
        RecordSource = 106,
        RecordSourceID = 107,
        ReferredBy = 108,
        RefersTo = 109,
        RepositoryName = 110,
        RetentionDate = 111,
        Revision = 112,
        RevisionID = 113,
        SEID = 114,
        SearchIpaId = 115,
        State = 116,
        URL = 117,
        UserID = 118,
        UserName = 119,
        VERSIONID = 120,
        Version = 121,
        VersionSeries = 122,
        WFState = 123,
        ecGlobalID = 124,
        // Used by 014 (the tag name column).
        TagName = 125,
        // Names the EDM domain (034) uses.
        ItemID = 126,
        VaultID = 127,
        SearchID = 128,
        // Names the DMS Explorer module (008) uses. Each name of this enum has its own value: the
        // name is the property name that its callers request and read (ToString), and a second
        // name on one value would change the name that Enum gives for the first.
        DOCUMENT_NUMBER = 146,
        REVISION = 147,
        NAME = 148,
        GlobalRevisionID = 149,
        ItemTypeName = 150,
        FamilyItemTypeDisplayName = 151,
        RevNr = 152,
        Modified = 153,
        LastChanged = 154,
        MODIFIEDDATE = 155,
        DOCUMENTGLOBALID = 156,
        ITEMID = 157,
        IMPORTSOURCEGLOBALID = 158,
        IMPORT_INFORMATION = 129,
        FileVersion = 130,
        MeridianDocumentWorkflowState = 131,
        MeridianWorkflowLog = 132,
        RetentionLogUpdated = 133,
        EditionNumber = 134,
        MERIDIANDOCUMENTID = 135,
        TaggedEntityID = 136,
        // Names the web application (014) uses.
        DocumentName = 159,
        DocumentLastModifiedDateTime = 160,
        // Names the site-cache download (014 SiteCacheApi) and the content handlers of another
        // version (014) use.
        DATE_MODIFIED = 137,
        RENDITION_DATE_MODIFIED = 138,
        REVISION_COMMENT = 139,
        IFDImportSourceID = 140,
        DocumentImportSourceName = 141,
        IFDDocumentOID = 142,
        DocumentID = 143,
        IFDRevision = 144,
        DocumentMimeType = 145,
        // Names the web application's grid data (014 ExplorerData) uses, from another version; each
        // has its own value (see above).
        /// <summary>The project copy state (another version's name of ProjectCopyState).</summary>
        ProjectCopyStatus = 200,
        /// <summary>The number of project copies of a master (another version's name of ProjectCopyCount).</summary>
        ProjectMaster = 201,
        /// <summary>The number of project copies linked to the item.</summary>
        ProjectCopyLinkedCount = 202,
        /// <summary>The number of project copies of the item that are not yet released.</summary>
        ProjectCopiesLeft = 203,
        /// <summary>The document workflow state (another version's name of WorkflowState).</summary>
        DocumentWorkflowState = 204,
        /// <summary>The item has versions that are checked out.</summary>
        HasCheckedOutVersions = 205,
        /// <summary>The item is in revision (a revision is under change).</summary>
        Data_InRevision = 206,
        /// <summary>The name of the item's type that selects its property pages.</summary>
        PrimarySchema = 207,
        /// <summary>The ID of the item's type.</summary>
        ObjectTypeId = 208,
        /// <summary>The print quality of the rendition.</summary>
        PrintQuality = 209,
        /// <summary>The date the item was last modified.</summary>
        LastModified = 210,
        /// <summary>The file size.</summary>
        Size = 211,
        /// <summary>The revision is archived.</summary>
        IsArchived = 212,
        /// <summary>The number of users who have the item checked out.</summary>
        CheckedOutCount = 213,
        /// <summary>The number of users who have the item checked out (another name).</summary>
        CheckoutUserCount = 214,
        /// <summary>The ID of the master item a project copy was cloned from (0 for none).</summary>
        ClonedFromObjectId = 215,
        /// <summary>The item's description.</summary>
        Description = 216,
    }
}
