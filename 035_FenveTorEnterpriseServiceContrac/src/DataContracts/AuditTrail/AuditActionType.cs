using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail
{    
    /// <summary>
    ///     Audit Action Type
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum AuditActionType
    {
        /// <summary>Custom </summary>
        [EnumMember]
        [Description("Custom")]
        Custom = 0,

        /// <summary>
        /// User logon
        /// </summary>
        [EnumMember]
        [Description("User logon")]
        UserLogon,

        /// <summary>User logoff</summary>
        [EnumMember]
        [Description("User logoff")]
        UserLogoff,

        /// <summary>Create user</summary>
        [EnumMember]
        [Description("Create user")]
        CreateUser,

        /// <summary>Create user group</summary>
        [EnumMember]
        [Description("Create user group")]
        CreateUserGroup,

        /// <summary>Add user to group</summary>
        [EnumMember]
        [Description("Add user to group")]
        AddUserToGroup,

        /// <summary>Remove user from group</summary>
        [EnumMember]
        [Description("Remove user from group")]
        RemoveUserFromGroup,

        /// <summary>Add group to group</summary>
        [EnumMember]
        [Description("Add group to group")]
        AddGroupToGroup,

        /// <summary>Remove group from group</summary>
        [EnumMember]
        [Description("Remove group from group")]
        RemoveGroupFromGroup,

        /// <summary>Update user details</summary>
        [EnumMember]
        [Description("Update user details")]
        UpdateUser,

        /// <summary>Update user group details</summary>
        [EnumMember]
        [Description("Update user group details")]
        UpdateUserGroup,

        /// <summary>Delete user</summary>
        [EnumMember]
        [Description("Delete user")]
        DeleteUser,

        /// <summary>Delete user group</summary>
        [EnumMember]
        [Description("Delete user group")]
        DeleteUserGroup,

        /// <summary>Update application permissions</summary>
        [EnumMember]
        [Description("Update application permissions")]
        UpdateApplicationPermissions,

        /// <summary>Create permission level</summary>
        [EnumMember]
        [Description("Create permission level")]
        CreateRole,

        /// <summary>Update permission level</summary>
        [EnumMember]
        [Description("Update permission level")]
        UpdateRole,

        /// <summary>Delete permission level</summary>
        [EnumMember]
        [Description("Delete permission level")]
        DeleteRole,

        /// <summary>Create user role</summary>
        [EnumMember]
        [Description("Create user role")]
        CreateUserCategory,

        /// <summary>Update user role</summary>
        [EnumMember]
        [Description("Update user role")]
        UpdateUserCategory,

        /// <summary>Delete user role</summary>
        [EnumMember]
        [Description("Delete user role")]
        DeleteUserCategory,

        /// <summary>Update basic security settings</summary>
        [EnumMember]
        [Description("UpdateSecurityHierarchy")]
        UpdateSecurityHierarchy,

        /// <summary>Update security profile</summary>
        [EnumMember]
        [Description("Update security profile")]
        UpdateSecurityProfile,

        /// <summary>Clear security profile</summary>
        [EnumMember]
        [Description("Clear security profile")]
        ClearSecurityProfile,

        /// <summary>Create site</summary>
        [EnumMember]
        [Description("Create site")]
        CreateSite,

        /// <summary>Update site details</summary>
        [EnumMember]
        [Description("Update site details")]
        UpdateSite,

        /// <summary>Delete site</summary>
        [EnumMember]
        [Description("Delete site")]
        DeleteSite,

        /// <summary>Add group to site</summary>
        [EnumMember]
        [Description("Add groups to site")]
        AddGroupsToSite,

        /// <summary>Remove group from site</summary>
        [EnumMember]
        [Description("Remove groups from site")]
        RemoveGroupsFromSite,

        /// <summary>Open view</summary>
        [EnumMember]
        [Description("Open Explorer view")]
        OpenView,

        /// <summary>Update document</summary>
        [EnumMember]
        [Description("Update Document")]
        UpdateDocument,

        /// <summary>Update ObjectTag</summary>
        [EnumMember]
        [Description("Update ObjectTag")]
        UpdateObjectTag,

        /// <summary>Update Project</summary>
        [EnumMember]
        [Description("Update Project")]
        UpdateProject,

        /// <summary>Update Redlines</summary>
        [EnumMember]
        [Description("Update Redlines")]
        UpdateRedlines,

        /// <summary>View native</summary>
        [EnumMember]
        [Description("View native file")]
        ViewNative,

        /// <summary>View Rendition</summary>
        [EnumMember]
        [Description("View rendition")]
        ViewRendition,

        /// <summary>Download Native</summary>
        [EnumMember]
        [Description("Download native file")]
        DownloadNative,

        /// <summary>Download Rendition</summary>
        [EnumMember]
        [Description("Download rendition")]
        DownloadRendition,

        /// <summary>Draft Print</summary>
        [EnumMember]
        [Description("Draft Print")]
        DraftPrint,

        /// <summary>Add Comment</summary>
        [EnumMember]
        [Description("Add comment")]
        AddComment,

        /// <summary>Update Comment</summary>
        [EnumMember]
        [Description("Update comment")]
        UpdateComment,

        /// <summary>Delete Comment</summary>
        [EnumMember]
        [Description("Delete comment")]
        DeleteComment,

        /// <summary>Release ownership</summary>
        [EnumMember]
        [Description("Release ownership")]
        ReleaseOwnership,

        /// <summary>Deploy Explorer Layout</summary>
        [EnumMember]
        [Description("Deploy Explorer views")]
        DeployExplorerLayout,


        /// <summary>Admin: repository management</summary>
        [EnumMember]
        [Description("Create new repository")]
        NewRepository,

        /// <summary>Admin: repository management</summary>
        [EnumMember]
        [Description("Take repository offline")]
        RepositoryOffline,

        /// <summary>Admin: repository management</summary>
        [EnumMember]
        [Description("Bring repository online")]
        RepositoryOnline,

        /// <summary>Admin: repository management</summary>
        [EnumMember]
        [Description("Upgrade repository")]
        RepositoryUpgrade,

        /// <summary>Admin: repository management</summary>
        [EnumMember]
        [Description("RepositoryUnregister")]
        RepositoryUnregister,

        /// <summary>Admin: user and permission management</summary>
        [EnumMember]
        [Description("Update global permissions")]
        UpdateRepositoryPermissions,

        /// <summary>Admin: user and permission management</summary>
        [EnumMember]
        [Description("Update user assignments")]
        UpdateRepositoryUsersAssignments,

        /// <summary>Admin: import or export</summary>
        [EnumMember]
        [Description("Import repository configuration")]
        ImportRepositoryConfiguration,

        /// <summary>Admin: import or export</summary>
        [EnumMember]
        [Description("Remove pending items")]
        RemovePendingItems,

        /// <summary>Admin: Off-line</summary>
        [EnumMember]
        [Description("Edit synchronization timestamp")]
        EditSynchronizationTime,


        /// <summary>Admin: publish</summary>
        [EnumMember]
        [Description("Restart Job")]
        RestartJob,

        /// <summary>Admin: publish</summary>
        [EnumMember]
        [Description("Cancel Job")]
        CancelJob,

        /// <summary>Admin: publish</summary>
        [EnumMember]
        [Description("Create new Job")]
        NewPublishJob,

        /// <summary>Admin: publish</summary>
        [EnumMember]
        [Description("Edit Job")]
        EditPublishJob,

        /// <summary>Admin: publish</summary>
        [EnumMember]
        [Description("Enable Job")]
        EnablePublishJob,

        /// <summary>Admin: publish</summary>
        [EnumMember]
        [Description("Disable Job")]
        DisablePublishJob,

        /// <summary>Admin: publish</summary>
        [EnumMember]
        [Description("DeletePublishJob")]
        DeletePublishJob,

        /// <summary>Admin: publishing</summary>
        [EnumMember]
        [Description("Create new Rendering Profile")]
        NewRenderingProfile,

        /// <summary>Admin: publishing</summary>
        [EnumMember]
        [Description("Edit Rendering Profile")]
        EditRenderingProfile,

        /// <summary>Admin: publishing</summary>
        [EnumMember]
        [Description("Delete Rendering Profile")]
        DeleteRenderingProfile,


        /// <summary>Admin: import/export</summary>
        [EnumMember]
        [Description("Import Jobs")]
        ImportPublishJobs,

        /// <summary>Admin: Import/Export</summary>
        [EnumMember]
        [Description("Export Jobs")]
        ExportPublishJobs,

        /// <summary>New collection created</summary>
        [EnumMember]
        [Description("Create collection")]
        CreateCollection,

        /// <summary>Collection deleted</summary>
        [EnumMember]
        [Description("Delete collection")]
        DeleteCollection,

        /// <summary>Collection renamed</summary>
        [EnumMember]
        [Description("Rename collection")]
        RenameCollection,

        /// <summary>Collection status changed</summary>
        [EnumMember]
        [Description("Change collection status")]
        CollectionStatusChange,

        /// <summary>Document added to collection</summary>
        [EnumMember]
        [Description("Add document to collection")]
        CollectionAddDocument,

        /// <summary>Document removed from collection</summary>
        [EnumMember]
        [Description("Remove document from collection")]
        CollectionRemoveDocument,

        /// <summary>Object tag added to collection</summary>
        [EnumMember]
        [Description("Add objecttag to collection")]
        CollectionAddObjectTag,

        /// <summary>Object tag removed from collection</summary>
        [EnumMember]
        [Description("Remove objecttag from collection")]
        CollectionRemoveObjectTag,

        /// <summary>Collection converted to package</summary>
        [EnumMember]
        [Description("Convert collection to package")]
        ConvertToPackage,

        /// <summary>New package created</summary>
        [EnumMember]
        [Description("Create package")]
        CreatePackage,

        /// <summary>Package deleted</summary>
        [EnumMember]
        [Description("Delete package")]
        DeletePackage,

        /// <summary>Package renamed</summary>
        [EnumMember]
        [Description("Rename package")]
        RenamePackage,

        /// <summary>Package transmission started</summary>
        [EnumMember]
        [Description("Start package")]
        StartPackage,

        /// <summary>Package status changed</summary>
        [EnumMember]
        [Description("Change package status")]
        PackageStatusChange,

        /// <summary>Package recipient changed</summary>
        [EnumMember]
        [Description("Change package recipient")]
        PackageRecipientChange,

        /// <summary>Package options changed</summary>
        [EnumMember]
        [Description("Change package options")]
        PackageOptionsChange,

        /// <summary>Package destination changed</summary>
        [EnumMember]
        [Description("Change package destination")]
        PackageDestinationChange,

        /// <summary>Document added to package</summary>
        [EnumMember]
        [Description("Add document to package")]
        PackageAddDocument,

        /// <summary>Document removed from package</summary>
        [EnumMember]
        [Description("Remove document from package")]
        PackageRemoveDocument,

        /// <summary>Object tag added to package</summary>
        [EnumMember]
        [Description("Add objecttag to package")]
        PackageAddObjectTag,

        /// <summary>Object tag removed from package</summary>
        [EnumMember]
        [Description("Remove objecttag from package")]
        PackageRemoveObjectTag,
        
        /// <summary>Document imported from package</summary>
        [EnumMember]
        [Description("Import document from package")]
        PackageImportDocument,

        /// <summary>Document imported as new from package</summary>
        [EnumMember]
        [Description("Import document from package as new document")]
        PackageImportNewDocument,

        /// <summary>Document updated on package data</summary>
        [EnumMember]
        [Description("Update document from package data")]
        PackageImportUpdateDocument,

        /// <summary>Document revision imported from package</summary>
        [EnumMember]
        [Description("Import document from package as new revision")]
        PackageImportNewRevision,

        /// <summary>Document version imported from package</summary>
        [EnumMember]
        [Description("Import document from package as new version")]
        PackageImportAsNewVersion,

        /// <summary>Reference imported from package</summary>
        [EnumMember]
        [Description("Create reference for document from package")]
        PackageImportCreateReference,

        /// <summary>Hybrid part import from package</summary>
        [EnumMember]
        [Description("Add hybrid part for document from package")]
        PackageImportAddHybridPart,

        /// <summary>Document thumbnail updated on package data</summary>
        [EnumMember]
        [Description("Update thumbnail for document from package")]
        PackageImportUpdateThumbnail,

        /// <summary>New profile created</summary>
        [EnumMember]
        [Description("Create import profile")]
        CreateImportProfile,

        /// <summary>Profile deleted</summary>
        [EnumMember]
        [Description("Delete import profile")]
        DeleteImportProfile,

        /// <summary>Edit profile</summary>
        [EnumMember]
        [Description("Edit import profile")]
        EditImportProfile,
        
        /// <summary>Admin: Import /Export</summary>        
        [EnumMember]
        [Description("Import package profile")]
        ImportProfiles,

        /// <summary>Admin: Import /Export</summary>        
        [EnumMember]
        [Description("Export package profile")]
        ExportProfiles,

        /// <summary>Language: Create new</summary>
        [EnumMember]
        [Description("DOC Create New")]
        BC_ATACT_DOC_CREATE_NEW,

        /// <summary>Language: Import file</summary>
        [EnumMember] 
        [Description("DOC Import File")]
        BC_ATACT_DOC_IMPORT_FILE,

        /// <summary>Language: Scan/OCR</summary>
        [EnumMember]
        [Description("DOC Scan")]
        BC_ATACT_DOC_SCAN,

        /// <summary>Language: Copy</summary>
        [EnumMember]
        [Description("DOC Copy")]
        BC_ATACT_DOC_COPY,

        /// <summary>Language: Derive</summary>
        [EnumMember]
        [Description("DOC Derive")]
        BC_ATACT_DOC_DERIVE,

        /// <summary>Language: Move</summary>
        [EnumMember]
        [Description("DOC Move")]
        BC_ATACT_DOC_MOVE,

        /// <summary>Language: Import briefcase</summary>
        [EnumMember]
        [Description("DOC Import Briefcase")]
        BC_ATACT_DOC_IMPORT_BRIEFCASE,

        /// <summary>Language: Copy to clipboard</summary>
        [EnumMember]
        [Description("DOC Copy to Clipboard")]
        BC_ATACT_DOC_COPY_CLIPBOARD,

        /// <summary>Language: Cut to clipboard</summary>
        [EnumMember]
        [Description("DOC Cut to Clipboard")]
        BC_ATACT_DOC_CUT_CLIPBOARD,

        /// <summary>Language: Drag start</summary>
        [EnumMember]
        [Description("DOC Drag Start")]
        BC_ATACT_DOC_DRAG,

        /// <summary>Language: Rendition Copy to clipboard</summary>
        [EnumMember]
        [Description("DOC Rendition Copy to Clipboard")]
        BC_ATACT_DOC_RENDITION_COPY_CLIPBOARD,

        /// <summary>Language: Rename</summary>
        [EnumMember]
        [Description("DOC Rename")]
        BC_ATACT_DOC_RENAME,

        /// <summary>Language: Delete</summary>
        [EnumMember]
        [Description("DOC Delete")]
        BC_ATACT_DOC_DELETE,

        /// <summary>Language: Invoke</summary>
        [EnumMember]
        [Description("DOC Invoke")]
        BC_ATACT_DOC_INVOKE,

        /// <summary>Language: Print</summary>
        [EnumMember]
        [Description("DOC Print")]
        BC_ATACT_DOC_PRINT,

        /// <summary>Language: Redlines change</summary>
        [EnumMember]
        [Description("DOC Change Redlines")]
        BC_ATACT_DOC_CHANGE_REDLINES,

        /// <summary>Language: Type change</summary>
        [EnumMember]
        [Description("DOC Change Type")]
        BC_ATACT_DOC_CHANGE_TYPE,

        /// <summary>Language: Content replace</summary>
        [EnumMember]
        [Description("DOC Replace Content")]
        BC_ATACT_DOC_REPLACE_CONTENT,

        /// <summary>Language: Rendition attach</summary>
        [EnumMember]
        [Description("DOC Attach Rendition")]
        BC_ATACT_DOC_ATTACH_RENDITION,

        /// <summary>Language: Download for view</summary>
        [EnumMember]
        [Description("DOC Download for View")]
        BC_ATACT_DOC_DOWNLOAD_4VIEW,

        /// <summary>Language: Download</summary>
        [EnumMember]
        [Description("DOC Download")]
        BC_ATACT_DOC_DOWNLOAD,

        /// <summary>Language: Upload</summary>
        [EnumMember]
        [Description("DOC Upload")]
        BC_ATACT_DOC_UPLOAD,


        /// <summary>Language: Create new</summary>
        [EnumMember]
        [Description("FOLDER Create New")]
        BC_ATACT_FOLDER_CREATE_NEW,       

        /// <summary>Language: Move</summary>
        [EnumMember]
        [Description("FOLDER Move")]
        BC_ATACT_FOLDER_MOVE,

        /// <summary>Language: Rename</summary>
        [EnumMember]
        [Description("FOLDER Rename")]
        BC_ATACT_FOLDER_RENAME,

        /// <summary>Language: Delete</summary>
        [EnumMember]
        [Description("FOLDER Delete")]
        BC_ATACT_FOLDER_DELETE,

        /// <summary>Language: Type change</summary>
        [EnumMember]
        [Description("FOLDER Change Type")]
        BC_ATACT_FOLDER_CHANGE_TYPE,

        /// <summary>Language: Copy to clipboard</summary>
        [EnumMember]
        [Description("FOLDER Copy to Clipboard")]
        BC_ATACT_FOLDER_COPY_CLIPBOARD,

        /// <summary>Language: Cut to clipboard</summary>
        [EnumMember]
        [Description("FOLDER Cut to Clipboard")]
        BC_ATACT_FOLDER_CUT_CLIPBOARD,

        /// <summary>Language: Drag start</summary>
        [EnumMember]
        [Description("FOLDER Drag Start")]
        BC_ATACT_FOLDER_DRAG,

       
        /// <summary>Language: Begin draft version</summary>
        [EnumMember]
        [Description("WC Begin Draft Version")]
        BC_ATACT_WC_BEGIN_DRAFT_VERSION,

        /// <summary>Language: Add to worklist</summary>
        [EnumMember]
        [Description("WC Add To WorkList")]
        BC_ATACT_WC_ADD_TO_WORKLIST,

        /// <summary>Language: Revoke draft version</summary>
        [EnumMember]
        [Description("WC Revoke Draft Version")]
        BC_ATACT_WC_REVOKE_DRAFT_VERSION,

        /// <summary>Language: Submit draft version</summary>
        [EnumMember]
        [Description("WC Submit Draft Version")]
        BC_ATACT_WC_SUBMIT_DRAFT_VERSION,

        /// <summary>Language: Restore version</summary>
        [EnumMember]
        [Description("WC Restore Version")]
        BC_ATACT_WC_RESTORE_VERSION,

        
        /// <summary>Language: state change</summary>
        [EnumMember]
        [Description("SDWF Change State")]
        BC_ATACT_SDWF_CHANGE_STATE,

        /// <summary>Language: assign todo pers</summary>
        [EnumMember]
        [Description("SDWF Change ToDo Person")]
        BC_ATACT_SDWF_CHANGE_TODOPER,

        /// <summary>Language: managers change</summary>
        [EnumMember]
        [Description("SDWF Change Manager")]
        BC_ATACT_SDWF_CHANGE_MANAGER,

        /// <summary>Language: revoke document</summary>
        [EnumMember]
        [Description("SDWF Revoke Document")]
        BC_ATACT_SDWF_REVOKE_DOCUMENT,
        

        /// <summary>Language: exec transition</summary>
        [EnumMember] 
        [Description("CWF Execute Transition")]
        BC_ATACT_CWF_EXEC_TRANS,

        /// <summary>Language: assign todo pers</summary>
        [EnumMember]
        [Description("CWF Assign ToDo Persons")]
        BC_ATACT_CWF_ASSIGN_TODOPERS,

        /// <summary>Language: assign managers</summary>
        [EnumMember]
        [Description("CWF Assign Managers")]
        BC_ATACT_CWF_ASSIGN_MANAGERS,

        /// <summary>Language: new revision</summary>
        [EnumMember]
        [Description("CWF Create New Revision")]
        BC_ATACT_CWF_NEW_REVISION,

        /// <summary>Language: reroute</summary>
        [EnumMember]
        [Description("CWF Reroute")]
        BC_ATACT_CWF_REROUTE,

        /// <summary>Language: migrate</summary>
        [EnumMember]
        [Description("CWF Migrate")]
        BC_ATACT_CWF_MIGRATE,
        

        /// <summary>Language: create part</summary>
        [EnumMember]
        [Description("HD Create Part")]
        BC_ATACT_HD_CREATE_PART,

        /// <summary>Language: import part</summary>
        [EnumMember]
        [Description("HD Import Part")]
        BC_ATACT_HD_IMPORT_PART,

        /// <summary>Language: attach part</summary>
        [EnumMember]
        [Description("HD Attach Part")]
        BC_ATACT_HD_ATTACH_PART,

        /// <summary>Language: detach part</summary>
        [EnumMember]
        [Description("HD Detach Part")]
        BC_ATACT_HD_DETACH_PART,

        /// <summary>Language: delete part</summary>
        [EnumMember]
        [Description("HD Delete Part")]
        BC_ATACT_HD_DELETE_PART,


        /// <summary>Language: add document</summary>
        [EnumMember]
        [Description("WA Add Document")]
        BC_ATACT_WA_ADD_DOCUMENT,

        /// <summary>Language: remove document</summary>
        [EnumMember]
        [Description("WA Remove Document")]
        BC_ATACT_WA_REMOVE_DOCUMENT,

        /// <summary>Language: release document</summary>
        [EnumMember]
        [Description("WA Release Document")]
        BC_ATACT_WA_RELEASE_DOCUMENT,

        /// <summary>Language: exec transition</summary>
        [EnumMember]
        [Description("WA Execute Transition")]
        BC_ATACT_WA_EXEC_TRANS,


        /// <summary>Language: exec transition</summary>
        [EnumMember]
        [Description("PRWF Execute Transition")]
        BC_ATACT_PRWF_EXEC_TRANS,

        /// <summary>Language: assign managers</summary>
        [EnumMember]
        [Description("PRWF Assign Managers")]
        BC_ATACT_PRWF_ASSIGN_MANAGERS,

        /// <summary>Language: reroute</summary>
        [EnumMember]
        [Description("PRWF Reroute")]
        BC_ATACT_PRWF_REROUTE,


        /// <summary>Language: Copy To Project</summary>
        [EnumMember]
        [Description("PC Copy To Project")]
        BC_ATACT_PC_COPY_TO_PROJECT,

        /// <summary>Language: Copy To Project With Lock</summary>
        [EnumMember]
        [Description("PC Copy To Project With Lock")]
        BC_ATACT_PC_COPY_TO_PROJECT_WITH_LOCK,

        /// <summary>Language: Transfer To Project</summary>
        [EnumMember]
        [Description("PC Transfer To Project")]
        BC_ATACT_PC_TRANSFER_TO_PROJECT,

        /// <summary>Language: Create Master</summary>
        [EnumMember]
        [Description("PC Create Master")]
        BC_ATACT_PC_CREATE_MASTER,

        /// <summary>Language: Release As Master</summary>
        [EnumMember]
        [Description("PC Release As Master")]
        BC_ATACT_PC_RELEASE_AS_MASTER,

        /// <summary>Language: Discard From Project</summary>
        [EnumMember]
        [Description("PC Discard From Project")]
        BC_ATACT_PC_DISCARD_FROM_PRJ,

        /// <summary>Language: Link To Master</summary>
        [EnumMember]
        [Description("PC Link To Master")]
        BC_ATACT_PC_LINK_TO_MASTER,

        /// <summary>Language: Unlink From Master</summary>
        [EnumMember]
        [Description("PC Unlink From Master")]
        BC_ATACT_PC_UNLINK_FROM_MASTER,

        /// <summary>Language: Confirm Merged With Master</summary>
        [EnumMember]
        [Description("PC Confirm Merged With Master")]
        BC_ATACT_PC_CONFIRM_MERGED,

        /// <summary>Language: Confirm Superseded By Master</summary>
        [EnumMember]
        [Description("PC Confirm Superseded By Master")]
        BC_ATACT_PC_CONFIRM_SUPERSEDED,

        /// <summary>Language: Require Merge With Master</summary>
        [EnumMember]
        [Description("PC Require Merge With Master")]
        BC_ATACT_PC_REQUIRE_MERGE,

        /// <summary>Language: Undo Make Obsolete</summary>
        [EnumMember]
        [Description("PC Undo Make Obsolete")]
        BC_ATACT_PC_UNDO_MAKE_OBSOLETE,


        /// <summary>Language: Create Manual Reference</summary>
        [EnumMember]
        [Description("REF Create Manual Reference")]
        BC_ATACT_DOC_CREATE_MANUAL_REFERENCE,

        /// <summary>Language: Delete Manual Reference</summary>
        [EnumMember]
        [Description("REF Delete Manual Reference")]
        BC_ATACT_DOC_DELETE_MANUAL_REFERENCE,


        /// <summary>Language: DOC Reference added</summary>
        [EnumMember]
        [Description("CAD Link Create DOC Reference")]
        BC_ATACT_CADLINK_CRETAE_REF,

        /// <summary>Language: DOC Reference removed</summary>
        [EnumMember]
        [Description("CAD Link Remove DOC Reference")]
        BC_ATACT_CADLINK_REMOVE_REF,

        /// <summary>Language: DOC Properties from file</summary>
        [EnumMember]
        [Description("CAD Link Update DOC Properties from File")]
        BC_ATACT_CADLINK_PROPS_FROMFILE,

        /// <summary>Language: DOC Properties to file</summary>
        [EnumMember]
        [Description("CAD Link Update DOC Properties to File")]
        BC_ATACT_CADLINK_PROPS_TOFILE,

        /// <summary>Language: DOC Property changes</summary>
        [EnumMember]
        [Description("CAD Link Changes Property")]
        BC_ATACT_CADLINK_PROP_CHANGE,


        /// <summary>Language: Electronic signature</summary>
        [EnumMember]
        [Description("ESIG")]
        BC_ATACT_ESIG,

        /// <summary>Language: Login simple fmt</summary>
        [EnumMember]
        [Description("USR Login")]
        BC_ATACT_USR_LOGIN,


        /// <summary>Language: Role assign</summary>
        [EnumMember]
        [Description("USR Role Assign")]
        BC_ATACT_USR_ROLE_ASSIGN,

        /// <summary>Language: Role remove</summary>
        [EnumMember]
        [Description("USR Role Remove")]
        BC_ATACT_USR_ROLE_REMOVE,


        /// <summary>Language: Repository open</summary>
        [EnumMember]
        [Description("REP Open")]
        BC_ATACT_REP_OPEN,

        /// <summary>Language: Open failure</summary>
        [EnumMember]
        [Description("REP Open Failure")]
        BC_ATACT_REP_OPEN_FAILURE,

        /// <summary>Language: Repository close</summary>
        [EnumMember]
        [Description("REP Close")]
        BC_ATACT_REP_CLOSE,


        /// <summary>Language: Changes in repository configuration</summary>
        [EnumMember]
        [Description("ENV")]
        BC_ATACT_ENV,

        /// <summary>Language: Environment open</summary>
        [EnumMember]
        [Description("ENV Open")]
        BC_ATACT_ENV_OPEN,

        /// <summary>Language: Environment opened in read only mode</summary>
        [EnumMember]
        [Description("ENV Open RO")]
        BC_ATACT_ENV_OPEN_RO,

        /// <summary>Language: Environment modify</summary>
        [EnumMember]
        [Description("ENV Modify")]
        BC_ATACT_ENV_MODIFY,

        /// <summary>Language: Roles and priv change</summary>
        [EnumMember]
        [Description("ENV Roles and Privileges Change")]
        BC_ATACT_ENV_ROLES_CHANGE,

        /// <summary>Language: Field path change</summary>
        [EnumMember]
        [Description("ENV Field-Path Definition Change")]
        BC_ATACT_ENV_FPR_CHANGE,

        /// <summary>Language: Environment script change</summary>
        [EnumMember]
        [Description("ENV Script Change")]
        BC_ATACT_ENV_SCRIPT_CHANGE,
        
        /// <summary>Language: Configuration import</summary>
        [EnumMember]
        [Description("ENV Configuration Import")]
        BC_ATACT_ENV_CONFIG_IMPORT,

        /// <summary>Language: Configuration export</summary>
        [EnumMember]
        [Description("ENV Configuration Export")]
        BC_ATACT_ENV_CONFIG_EXPORT,

        /// <summary>Language: Extension register</summary>
        [EnumMember]
        [Description("ENV Extension Register")]
        BC_ATACT_ENV_EXT_REGISTER,


        /// <summary>Language: Non-logical property change</summary>
        [EnumMember]
        [Description("Property Change")]
        BC_ATACT_PROPERTY_CHANGE,
        
        /// <summary>DOC Undelete</summary>
        [EnumMember]
        [Description("DOC Undelete")]
        BC_ATACT_DOC_UNDELETE,

        /// <summary>DOC Purge</summary>
        [EnumMember]
        [Description("DOC Purge")]
        BC_ATACT_DOC_PURGE,

        /// <summary>DOC Unlock for Others</summary>
        [EnumMember]
        [Description("DOC Unlock for Others")]
        BC_ATACT_DOC_UNLOCK_FOR_OTHER,

        /// <summary>FOLDER Undelete</summary>
        [EnumMember]
        [Description("FOLDER Undelete")]
        BC_ATACT_FOLDER_UNDELETE,

        /// <summary>FOLDER Purge</summary>
        [EnumMember]
        [Description("FOLDER Purge")]
        BC_ATACT_FOLDER_PURGE,

        /// <summary>HD convert to hybrid</summary>
        [EnumMember]
        [Description("HD Convert To Hybrid")]
        BC_ATACT_HD_CONVERT2HYBRID,

        /// <summary>Init audit</summary>
        [EnumMember]
        [Description("Init audit")]
        BC_ATACT_AUDIT_INIT,
        // Added members: each has a value and a Description of its own, as ExplorerAuditTrailer (036)
        // maps an action name to its member by Description.
        // Names the Explorer server (013) uses.
        [EnumMember, Description("CLEAR_SOURCE")]
        CLEAR_SOURCE = 200,
        [EnumMember, Description("COLL_A_DWC")]
        COLL_A_DWC = 201,
        [EnumMember, Description("COLL_A_OT")]
        COLL_A_OT = 202,
        [EnumMember, Description("COLL_R_DWC")]
        COLL_R_DWC = 203,
        [EnumMember, Description("COLL_R_OT")]
        COLL_R_OT = 204,
        [EnumMember, Description("CheckOutNatively")]
        CheckOutNatively = 205,
        [EnumMember, Description("CheckOutPDF")]
        CheckOutPDF = 206,
        [EnumMember, Description("CommentAdded")]
        CommentAdded = 207,
        [EnumMember, Description("CommentDeleted")]
        CommentDeleted = 208,
        [EnumMember, Description("CommentUpdated")]
        CommentUpdated = 209,
        [EnumMember, Description("DeploymentPerformed")]
        DeploymentPerformed = 210,
        [EnumMember, Description("ModifyItem")]
        ModifyItem = 211,
        [EnumMember, Description("PCI_ADD_DOC")]
        PCI_ADD_DOC = 212,
        [EnumMember, Description("PCI_ADD_OBJT")]
        PCI_ADD_OBJT = 213,
        [EnumMember, Description("PCI_RM_DOC")]
        PCI_RM_DOC = 214,
        [EnumMember, Description("PCI_RM_OBJT")]
        PCI_RM_OBJT = 215,
        [EnumMember, Description("PLDET_E_INCLCT")]
        PLDET_E_INCLCT = 216,
        [EnumMember, Description("PLDET_E_JOB")]
        PLDET_E_JOB = 217,
        [EnumMember, Description("PLDET_E_NAME_COL")]
        PLDET_E_NAME_COL = 218,
        [EnumMember, Description("PLDET_E_NAME_PCK")]
        PLDET_E_NAME_PCK = 219,
        [EnumMember, Description("PLDET_E_RECIP")]
        PLDET_E_RECIP = 220,
        [EnumMember, Description("PLDET_E_TYPE")]
        PLDET_E_TYPE = 221,
        [EnumMember, Description("PLSC_CHAGE_ST_COL")]
        PLSC_CHAGE_ST_COL = 222,
        [EnumMember, Description("PLSC_CHAGE_ST_PCK")]
        PLSC_CHAGE_ST_PCK = 223,
        [EnumMember, Description("PLS_DEL_COL")]
        PLS_DEL_COL = 224,
        [EnumMember, Description("PLS_DEL_PCK")]
        PLS_DEL_PCK = 225,
        [EnumMember, Description("PLS_NEW_COL")]
        PLS_NEW_COL = 226,
        [EnumMember, Description("PLS_NEW_PCK")]
        PLS_NEW_PCK = 227,
        [EnumMember, Description("SubUpdateProjectProperty")]
        SubUpdateProjectProperty = 228,
        [EnumMember, Description("UpdateGlobalAssignment")]
        UpdateGlobalAssignment = 229,
        [EnumMember, Description("UpdateProfileWithRole")]
        UpdateProfileWithRole = 230,
        [EnumMember, Description("UpdateSecurityPropertyLevels")]
        UpdateSecurityPropertyLevels = 231,
        [EnumMember, Description("UpdateUserAssigmentForArea")]
        UpdateUserAssigmentForArea = 232,
        [EnumMember, Description("DocumentPropertyValueChanged")]
        DocumentPropertyValueChanged = 233,
        // Names the Enterprise Service program (006) uses.
        [EnumMember, Description("AddedUser")]
        AddedUser = 234,
        [EnumMember, Description("AddedGroup")]
        AddedGroup = 235,
        [EnumMember, Description("UpdatedUser")]
        UpdatedUser = 236,
        [EnumMember, Description("UpdatedGroup")]
        UpdatedGroup = 237,
        [EnumMember, Description("DeletedUser")]
        DeletedUser = 238,
        [EnumMember, Description("DeletedGroup")]
        DeletedGroup = 239,
        [EnumMember, Description("AssignedMembers")]
        AssignedMembers = 240,
        [EnumMember, Description("RemovedMembers")]
        RemovedMembers = 241,
        [EnumMember, Description("AssignedSubGroups")]
        AssignedSubGroups = 242,
        [EnumMember, Description("RemovedSubGroups")]
        RemovedSubGroups = 243,
        [EnumMember, Description("AssignedEnterprisePermissions")]
        AssignedEnterprisePermissions = 244,
        [EnumMember, Description("Logoff")]
        Logoff = 245,
        [EnumMember, Description("Repeat")]
        Repeat = 246,
        [EnumMember, Description("Cancel")]
        Cancel = 247,
        // Names the vault module (009) uses.
        [EnumMember, Description("MeridianVaultRegistered")]
        MeridianVaultRegistered = 248,
        [EnumMember, Description("MeridianVaultUnregistered")]
        MeridianVaultUnregistered = 249,
        // Names the package part (010) uses.
        [EnumMember, Description("Packaged_imported_as_is")]
        Packaged_imported_as_is = 256,
        [EnumMember, Description("Packaged_imported_as_new_Revision")]
        Packaged_imported_as_new_Revision = 257,
        [EnumMember, Description("Packaged_imported_as_new_Version")]
        Packaged_imported_as_new_Version = 258,
        [EnumMember, Description("Packaged_imported_as_new_Release")]
        Packaged_imported_as_new_Release = 250,
        [EnumMember, Description("ExportHybridpartsAdded")]
        ExportHybridpartsAdded = 259,
        [EnumMember, Description("ExportRelatedPartsAdded")]
        ExportRelatedPartsAdded = 260,
        [EnumMember, Description("ThumbnailUpdated")]
        ThumbnailUpdated = 261,
        [EnumMember, Description("ImportProfileCreate")]
        ImportProfileCreate = 262,
        [EnumMember, Description("ImportProfileDelete")]
        ImportProfileDelete = 263,
        [EnumMember, Description("ImportProfileSave")]
        ImportProfileSave = 264,
        [EnumMember, Description("ImportPackageCreate")]
        ImportPackageCreate = 251,
        [EnumMember, Description("ImportPackageDelete")]
        ImportPackageDelete = 252,
        [EnumMember, Description("ImportStartTask")]
        ImportStartTask = 253,
        [EnumMember, Description("ImportStateChange")]
        ImportStateChange = 254,
        [EnumMember, Description("InternalAction")]
        InternalAction = 255,
        // Names the DMS Explorer module (008) uses.
        [EnumMember, Description("BringRepositoryOnline")]
        BringRepositoryOnline = 265,
        [EnumMember, Description("TakeRepositoryOffline")]
        TakeRepositoryOffline = 266,
        [EnumMember, Description("DeleteExplorerRepository")]
        DeleteExplorerRepository = 267,
        [EnumMember, Description("ConfigurationImported")]
        ConfigurationImported = 268,
        [EnumMember, Description("DatabaseRegistered")]
        DatabaseRegistered = 269,
        [EnumMember, Description("DatabaseUpgraded")]
        DatabaseUpgraded = 270,
        // Names the web application (014) uses.
        [EnumMember, Description("Download")]
        Download = 271,
        [EnumMember, Description("GetDocumentVersion")]
        GetDocumentVersion = 272,
        // Names the web application's grid data (014 ExplorerData) uses.
        [EnumMember, Description("DownloadFile")]
        DownloadFile = 273,
    }
}
