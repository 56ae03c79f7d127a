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
        ConfigureViews = 324
    }
}
