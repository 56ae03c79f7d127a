namespace FenveTor.Hyperion.Business
{
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects.Security;

    public static partial class ExplorerFacade
    {
        /// <summary>
        /// The permissions a global assignment can grant: those the Explorer server checks for the
        /// whole repository (ExplorerContext.HasGlobalPermission), the same for every repository.
        /// </summary>
        public static List<ItemPermission> GetPossibleGlobalPermission(string repositoryName)
        {
            return new List<ItemPermission>
            {
                ItemPermission.ConfigureRepository,
                ItemPermission.ConfigureViews,
                ItemPermission.DocumentControl,
                ItemPermission.Read,
                ItemPermission.Modify,
                ItemPermission.ChangeCollectionSharedPermission,
                ItemPermission.EditPermanentCollectionPermission,
                ItemPermission.ConfigureExportPermission,
                ItemPermission.ReConfigureExportPermission,
                ItemPermission.ProcessExportPermission,
                ItemPermission.ManagePackagePermission
            };
        }

        /// <summary>
        /// The permissions a role (permission level) can grant on the items of a security profile:
        /// the list permissions the roles store as flags and those the Explorer server checks on
        /// single items, the same for every repository.
        /// </summary>
        public static List<ItemPermission> GetPossibleRolePermission(string repositoryName)
        {
            return new List<ItemPermission>
            {
                ItemPermission.List_Document,
                ItemPermission.List_Object_Tag,
                ItemPermission.List_Area,
                ItemPermission.ViewDocument,
                ItemPermission.ViewContent,
                ItemPermission.ViewRenditions,
                ItemPermission.ViewDocumentNativeFile,
                ItemPermission.ViewDocumentPdfFile,
                ItemPermission.EditProperty,
                ItemPermission.CreateComments,
                ItemPermission.DeleteComments,
                ItemPermission.UpdateCommentStatus,
                ItemPermission.ManageUserManagement,
                ItemPermission.ObjectFullControll
            };
        }
    }
}
