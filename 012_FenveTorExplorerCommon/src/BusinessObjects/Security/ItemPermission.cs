using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
    /// <summary>
    /// Represents subset of permission appliable layout of client applications.
    /// </summary>
    [Serializable]
    public enum ItemPermission
    {
        /// <summary>
        /// Permission to view item document properties.
        /// </summary>
        ListDocument = 1,

        /// <summary>
        /// Permission to view item object tag properties.
        /// </summary>
        ListObjectTag = 2,

        /// <summary>
        /// Permission to view item project properties.
        /// </summary>
        ListProject = 3,

        /// <summary>
        /// Permission to download rendition.
        /// </summary>
        DownloadRendition = 20,

        /// <summary>
        /// Permission to download native.
        /// </summary>
        DownloadNative = 21,

        /// <summary>
        /// Permission to view rendition.
        /// </summary>
        ViewRendition = 22,

        /// <summary>
        /// Permission to view native.
        /// </summary>
        ViewNative = 23,

        /// <summary>
        /// Permission to manage project and move item around.
        /// </summary>
        ManageProject = 100,

        /// <summary>
        /// Permission to configure repository. Add/remove/modify item types, security, web access and etc...
        /// </summary>
        ConfigureRepository = 300,

        /// <summary>
        /// Permission to take control of item.
        /// </summary>
        DocumentControl = 301,

        /// <summary>
        /// Permission to share collection.
        /// </summary>
        ShareCollection = 310,

        /// <summary>
        /// Permission to edit collection.
        /// </summary>
        EditCollection = 311,

        /// <summary>
        /// Permission to view package.
        /// </summary>
        ViewPackage = 312,

        /// <summary>
        /// Permission to edit a package.
        /// </summary>
        EditPackage = 313,

        /// <summary>
        /// Permission to send package.
        /// </summary>
        SendPackage = 314,

        /// <summary>
        /// Permission to manage package.
        /// </summary>
        ManagePackage = 315,

        /// <summary>
        /// Permission to edit comment.
        /// </summary>
        EditComment = 320,

        /// <summary>
        /// Permission to delete comment.
        /// </summary>
        DeleteComment = 321,

        /// <summary>
        /// Permission to close comment.
        /// </summary>
        CloseComment = 322,

        /// <summary>
        /// Permission to add comment.
        /// </summary>
        AddComment = 323,

        /// <summary>
        /// Permission to configure views (Custom layout).
        /// </summary>
        ConfigureViews = 324,
        // Names the Explorer server (013) uses.
        AccessNotes = 325,
        AccessRendition = 326,
        AccessRevision = 327,
        AcessVersion = 328,
        ChangeCollectionSharedPermission = 329,
        ConfigureExportPermission = 330,
        CreateComments = 331,
        DeleteComments = 332,
        EditPermanentCollectionPermission = 333,
        EditProperty = 334,
        ListAreaAssignedProfile = 335,
        ListDocumentAssignedAreas = 336,
        ListDocuments = 337,
        ListFolderAssignedAreas = 338,
        ListFolders = 339,
        ListItems = 340,
        List_Area = 341,
        List_Document = ListDocument,
        List_Object_Tag = ListObjectTag,
        ManagePackagePermission = 342,
        ManageUserManagement = 343,
        Modify = 344,
        ObjectFullControll = 345,
        ProcessExportPermission = 346,
        ReConfigureExportPermission = 347,
        Read = 348,
        UpdateCommentStatus = 349,
        ViewContent = 350,
        ViewDocument = 351,
        ViewDocumentNativeFile = 352,
        ViewDocumentPdfFile = 353,
        ViewRenditions = 354,
        // Names the EDM domain (034) uses.
        FullControl = ObjectFullControll,
        NewSubObject = 355,
        ModifyResourceInfo = 356,
        OpenClosePersonalQueryDefinition = 357,
        UpdateMetadata = EditProperty,
        ReadContent = ViewContent,
        ReadRendition = ViewRenditions,
        // Names the web application (014) uses.
        View = ViewNative,
        Download = DownloadNative,
        VersionView = ViewRendition,
        VersionDownload = DownloadRendition,
        ReadContentRelationship = 358,
        ReadRenditionRelationship = 359,
        // Names of another version (014 SiteCacheHandler): a BLOB is the native content.
        ViewBLOB = ViewNative,
        DownloadBLOB = DownloadNative,
        // Name the web application's permission check (014 CommandsApi) uses: all permissions.
        All = 360,
    }
}
