using System.Collections.Generic;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.IxvoRa.Meridian.Scripting;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
    /// <summary>
    /// This interface is used for data-type specific extensions (BCDocument
    /// or BCFolder) for standard commands. The extensions can be a managed DLL.
    /// </summary>
    public interface IBCExtension
    {
        /// <summary>
        /// Gets the current extension host.
        /// </summary>
        IBCExtensionHost ExtensionHost { get; }

        /// <summary>
        /// Initializes all data used by an extension. This is called every time the
        /// item that has registered the extension has changed. See the <see cref="IBCExtension" />
        /// for more details.
        /// </summary>
        /// <param name="extensionHost">The host data. <see cref="IBCExtensionHost" />.</param>
        /// <seealso cref="IBCExtension" />
        void OnDataInitialize(IBCExtensionHost extensionHost);

        /// <summary>
        /// Releases all data that is used by the extension. The host creates new instances for
        /// every context.
        /// </summary>
        void OnDataRelease();

        /// <summary>
        /// Called once at the extension registration (not for every instance)
        /// so that it can set up any required registry values.
        /// </summary>
        /// <param name="environment">BCEnvironment object.</param>
        /// <param name="extensionRef">BCComRef object representing the extension COM/.NET class.
        /// Use this object.Display to access the internal name
        /// of the extension (for example Meridian.Extensions.VB6.VB6HelloWorld).</param>
        void OnExtensionRegister(BCEnvironment environment, BCComRef extensionRef);

        /// <summary>
        /// This is the display name that is used inside system tree, although for standard
        /// extensions this is ignored.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// This pages are used when an extension is extending a command. The commands
        /// that support this feature (besides standard commands) are "Save As" and
        /// "Properties". Those are shown on tabs. The preferred way of implementing
        /// extensions (besides derive documents and migrate old documents) is to create
        /// own project types. The implementation of this is very complex and you can find
        /// more information in the "Projects.pdf" supplementary file.
        /// </summary>
        IList<IBCPage> Pages { get; }

        /// <summary>
        /// The list of commands. These commands are displayed
        /// for all instances of the object type.
        /// </summary>
        IList<IBCCommand> Commands { get; }

        #region Document copying to master events

        /// <summary>
        /// This event is triggered when a document is about to be released to the next master version.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that is about to be released.</param>
        /// <param name="master">A BCDocument object that specifies the master version of the document.</param>
        /// <param name="projectCopyChanged">Specifies whether project copy changes are being inherited to the master version
        /// (True) or
        /// the changes are being discarded (False).</param>
        /// <returns>False, if the document release is canceled, otherwise True.</returns>
        bool OnDocumentReleasingToMaster(BCDocument document, BCDocument master, bool projectCopyChanged);

        /// <summary>
        /// This event is triggered after a document has been released to the next master version.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that has been released.</param>
        /// <param name="master">A BCDocument object that specifies the new master version of the document.</param>
        /// <param name="projectCopyChanged">Specifies whether project copy changes are being inherited to the master version
        /// (True) or
        /// the changes are being discarded (False).</param>
        void OnDocumentReleasedToMaster(BCDocument document, BCDocument master, bool projectCopyChanged);

        #endregion

        #region Document update master events

        /// <summary>
        /// This event is triggered when a document master version is about to be updated.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document 
        /// master version that will be updated.</param>
        /// <param name="projectCopy">A BCDocument object that specifies the project copy
        /// of the document.</param>
        /// <returns>False, if the update is canceled, otherwise True.</returns>
        bool OnDocumentMasterUpdating(BCDocument document, BCDocument projectCopy);

        /// <summary>
        /// This event is triggered when a document master version has been updated.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document 
        /// master version that has been updated.</param>
        /// <param name="projectCopy">A BCDocument object that specifies the project copy
        /// of the document.</param>
        void OnDocumentMasterUpdated(BCDocument document, BCDocument projectCopy);

        #endregion

        #region Document discard events

        /// <summary>
        /// This event is triggered when a document is about to be discarded from a project.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document to be discarded.</param>
        /// <returns>False, if the document discard is canceled, otherwise True.</returns>
        bool OnDocumentDiscardingFromProject(BCDocument document);

        /// <summary>
        /// This event is triggered after a document has been discarded from a project.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that has been discarded.</param>
        void OnDocumentDiscardedFromProject(BCDocument document);

        #endregion

        #region Document content replacement events

        /// <summary>
        /// This event is triggered before a document's content is about to be replaced.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document whose 
        /// content will be replaced.</param>
        /// <param name="filePath">The full path to the file that will be used as a replacement.</param>
        /// <returns>False, if the document's content replacement is canceled, otherwise True.</returns>
        bool OnDocumentContentReplacing(BCDocument document, string filePath);

        /// <summary>
        /// This event is triggered after a document's content has been replaced.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document whose content 
        /// has been replaced.</param>
        /// <param name="filePath">The full path to the file used as a replacement.</param>
        void OnDocumentContentReplaced(BCDocument document, string filePath);

        #endregion

        #region Document copying with references events

        /// <summary>
        /// This event is triggered before a parent document is about to be copied along with its references.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the parent document that will be copied.</param>
        /// <param name="oldParent">A BCDocument object that specifies the parent document in the chain of references
        /// that will be copied.</param>
        /// <param name="newParent">A BCDocument object that specifies the parent document in the new chain of references that
        /// will be copied.</param>
        /// <param name="destFolder">A BCFolder object that specifies the destination folder of the parent of the document in the new chain.</param>
        /// <returns>False, if the document's copying is canceled, otherwise True.</returns>
        bool OnDocumentCopyingWithReferences(BCDocument document, BCDocument oldParent, BCDocument newParent, ref BCFolder destFolder);

        /// <summary>
        /// This event is triggered after a document's content has been replaced.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the duplicated
        /// parent document of the hierarchy of references.</param>
        /// <param name="source">A BCDocument object that specifies the source parent document of the hierarchy of references.</param>
        /// <param name="oldParent">A BCDocument object that specifies the parent document in the chain of references
        /// that has been copied.</param>
        /// <param name="newParent">A BCDocument object that specifies the parent document in the new chain of the references that
        /// has been copied.</param>
        void OnDocumentCopiedWithReferences(BCDocument document, BCDocument source, BCDocument oldParent, BCDocument newParent);

        #endregion

        #region Document copy events

        /// <summary>
        /// This event is triggered before a document is about to be copied.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that will be copied.</param>
        /// <param name="destFolder">A BCFolder object that specifies the document's destination folder.</param>
        /// <returns>False, if the document copying is canceled, otherwise True.</returns>
        bool OnDocumentCopying(BCDocument document, BCFolder destFolder);

        /// <summary>
        /// This event is triggered after a document has been copied.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the source document that has been copied.</param>
        /// <param name="destFolder">A BCFolder object that specifies the document's destination folder.</param>
        void OnDocumentCopied(BCDocument document, BCFolder destFolder);

        #endregion

        #region Document derive events

        /// <summary>
        /// This event is triggered before a document is about to be derived.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that will be derived.</param>
        /// <param name="destFolder">A BCFolder object that specifies the derived
        /// document's destination folder.</param>
        /// <returns>False, if the document derivation is canceled, otherwise True.</returns>
        bool OnDocumentDeriving(BCDocument document, BCFolder destFolder);

        /// <summary>
        /// This event is triggered after a document has been derived.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the derived document.</param>
        /// <param name="destFolder">A BCFolder object that specifies the derived
        /// document's destination folder.</param>
        void OnDocumentDerived(BCDocument document, BCFolder destFolder);
        #endregion


        #region Document replacement events

        /// <summary>
        /// This event is triggered before a document is about to be replaced.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that will be replacing another document.</param>
        /// <param name="destFolder">A BCFolder object that specifies the destination folder of the replaced
        /// document.</param>
        /// <returns>False, if the document replacing is canceled, otherwise True.</returns>
        bool OnDocumentReplacing(BCDocument document, BCFolder destFolder);

        /// <summary>
        /// This event is triggered after a document has replaced another document.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that has been 
        /// used to replace another one.</param>
        /// <param name="destFolder">A BCFolder object that specifies the destination folder of
        /// the replaced document.</param>
        void OnDocumentReplaced(BCDocument document, BCFolder destFolder);
        #endregion


        #region Document move events

        /// <summary>
        /// This event is triggered before a document is about to be moved.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that will be moved.</param>
        /// <param name="destFolder">A BCFolder object that specifies the destination folder of the moved
        /// document.</param>
        /// <returns>False, if the document moving is canceled, otherwise True.</returns>
        bool OnDocumentMoving(BCDocument document, BCFolder destFolder);

        /// <summary>
        /// This event is triggered after a document has been moved.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that has been moved to the
        /// destination.</param>
        /// <param name="destFolder">A BCFolder object that specifies the destination folder of the moved
        /// document.</param>
        void OnDocumentMoved(BCDocument document, BCFolder destFolder);
        #endregion

        #region Document draft print events

        /// <summary>
        /// This event is triggered before a document is about to be printed in draft mode.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that will be printed.</param>
        /// <returns>False, if printing is canceled, otherwise True.</returns>
        bool OnDocumentDraftPrinting(BCDocument document);

        /// <summary>
        /// This event is triggered after a document has been printed in draft mode.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that has been
        /// printed.</param>
        void OnDocumentDraftPrinted(BCDocument document);
        #endregion

        #region Document redline edit events
        /// <summary>
        /// This event is triggered before a document is about to be edited in redline mode.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that will be
        /// edited.</param>
        /// <returns>False, if edition is canceled, otherwise True.</returns>
        bool OnDocumentRedlineEditing(BCDocument document);

        /// <summary>
        /// This event is triggered after a document has been edited in redline mode.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that has been
        /// edited.</param>
        void OnDocumentRedlineEdited(BCDocument document);

        #endregion

        #region Document filename calculating events

        /// <summary>
        /// This event is triggered before calculating the file name of a document.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document.</param>
        /// <returns>False, if file name calculation is canceled, otherwise True.</returns>
        bool OnDocumentFileNameCalculating(BCDocument document);

        /// <summary>
        /// This event is triggered after the calculation of a document's file name.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document.</param>
        void OnDocumentFileNameCalculated(BCDocument document);
        #endregion

        #region Document type changing events

        /// <summary>
        /// This event is triggered when a document is about to have
        /// its type changed.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that will be changed</param>
        /// <param name="newType">A BCDocumentType object that specifies the document's new type.</param>
        /// <returns>False, if type changing is canceled, otherwise True.</returns>
        bool OnDocumentTypeChanging(BCDocument document, BCDocumentType newType);

        /// <summary>
        /// This event is triggered when a document has had its type changed.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document that has been changed</param>
        /// <param name="oldType">A BCDocumentType object that specifies the document's old type.</param>
        void OnDocumentTypeChanged(BCDocument document, BCDocumentType oldType);
        #endregion

        #region Folder copy events

        /// <summary>
        /// This event is triggered when a folder is about to be copied.
        /// </summary>
        /// <param name="folder">A BCFolder object that specifies the folder that will be copied.</param>
        /// <param name="destFolder">A BCFolder object that specifies the destination folder of
        /// the copied folder.</param>
        /// <returns>False, if copying is canceled, otherwise True.</returns>
        bool OnFolderCopying(BCFolder folder, BCFolder destFolder);

        /// <summary>
        /// This event is triggered after a folder has been copied.
        /// </summary>
        /// <param name="folder">A BCFolder object that specifies the source folder that has been
        /// copied.</param>
        /// <param name="destFolder">A BCFolder object that specifies the destination folder of
        /// the copied folder.</param>
        void OnFolderCopied(BCFolder folder, BCFolder destFolder);
        #endregion

        #region Folder move events

        /// <summary>
        /// This event is triggered when a folder is about to be moved.
        /// </summary>
        /// <param name="folder">A BCFolder object that specifies the folder that will be moved.</param>
        /// <param name="destFolder">A BCFolder object that specifies the destination folder of
        /// the moved folder.</param>
        /// <returns>False, if folder moving is canceled, otherwise True.</returns>
        bool OnFolderMoving(BCFolder folder, BCFolder destFolder);

        /// <summary>
        /// This event is triggered after a folder has been moved.
        /// </summary>
        /// <param name="folder">A BCFolder object that specifies the folder that has been moved.</param>
        /// <param name="destFolder">A BCFolder object that specifies the destination folder of
        /// the moved folder.</param>
        void OnFolderMoved(BCFolder folder, BCFolder destFolder);
        #endregion

        #region Folder name calculated events

        /// <summary>
        /// This event is triggered before a folder's name is automatically calculated.
        /// </summary>
        /// <param name="folder">A BCFolder object that specifies the folder.</param>
        /// <returns>False, if name calculation is canceled, otherwise True.</returns>
        bool OnFolderNameCalculating(BCFolder folder);

        /// <summary>
        /// This event is triggered after a folder's name has been automatically calculated.
        /// </summary>
        /// <param name="folder">A BCFolder object that specifies the folder.</param>
        void OnFolderNameCalculated(BCFolder folder);
        #endregion

        /// <summary>
        /// Wizard commands handling routines. These routines are used for custom
        /// wizard pages. The installation wizard, is hard coded.
        /// Info: This page should not be modified from master version to
        /// project copy version. Because of this CanOpenProjectCopy property is ignored for
        /// custom pages.
        /// </summary>
        IList<IBCPage> WizardPages { get; }

        /// <summary>
        /// The custom wizard pages calculate display name routine.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder.</param>
        /// <param name="displayName">If TRUE is returned set this routine name to
        /// calulated value.</param>
        /// <returns>If the call is not handled return FALSE.</returns>
        bool OnWizardCalculateDisplayName(BCRepositoryObject currentObject, ref string displayName);

        /// <summary>
        /// The custom wizard pages calculate location routine.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder.</param>
        /// <param name="location">If TRUE is returned set this routine location to
        /// calulated value.</param>
        /// <returns>If the call is not handled return FALSE.</returns>
        bool OnWizardCalculateLocation(BCRepositoryObject currentObject, ref string location);

        /// <summary>
        /// This routine is called when wizard is loaded.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder</param>
        /// <param name="parent">The BCFolder object of the parent folder.</param>
        /// <param name="calculateDisplayName">If this call is not handled set to
        /// calculated value.</param>
        /// <param name="calculateLocation">If this call is not handled set to
        /// calculated value.</param>
        /// <returns>If the call is handled return TRUE otherwise return FALSE.</returns>
        bool OnWizardLoad(BCRepositoryObject currentObject, BCFolder parent, ref bool calculateDisplayName, ref bool calculateLocation);

        /// <summary>
        /// This routine is called when wizard is closed.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder</param>
        void OnWizardClose(BCRepositoryObject currentObject);

        #region Rename events

        /// <summary>
        /// This routine is called when document or folder is about to be renamed.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder</param>
        /// <param name="newDisplayName">Display name which is to be new name of object.</param>
        /// <returns>If the call is handled return TRUE otherwise return FALSE.</returns>
        bool OnWizardRenaming(BCRepositoryObject currentObject, string newDisplayName);

        /// <summary>
        /// This routine is called when document or folder is renamed.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder</param>
        void OnWizardRenamed(BCRepositoryObject currentObject);
        #endregion


        #region Custom command events

        /// <summary>
        /// This routine is called when any custom command is about to be performed.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder</param>
        /// <param name="verb">Verb representing the custom command being performed.</param>
        /// <returns>If the call is handled return TRUE otherwise return FALSE.</returns>
        bool OnWizardInvoking(BCRepositoryObject currentObject, string verb);

        /// <summary>
        /// This routine is called when any custom command has been performed
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder</param>
        void OnWizardInvoked(BCRepositoryObject currentObject);

        /// <summary>
        /// This routine is to be called when folder or document delete operation is about to be performed.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder</param>
        /// <returns>If the call is handled return TRUE otherwise return FALSE.</returns>
        bool OnWizardDeleting(BCRepositoryObject currentObject);

        /// <summary>
        /// This routine is to be called when folder or document has been deleted.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder</param>
        void OnWizardDeleted(BCRepositoryObject currentObject);

        #endregion

        #region Versions events

        /// <summary>
        /// This event is triggered when a working copy version of a document is about to be created.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document for which a
        /// working copy version will be created.</param>
        /// <returns>False, if the creation of a working copy version is canceled, otherwise True.</returns>
        bool OnVersionWorkingCopyCreating(BCDocument document);

        /// <summary>
        /// This event is triggered after a working copy version of a document has been created.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document for which a
        /// working copy version has been created.</param>
        void OnVersionWorkingCopyCreated(BCDocument document);

        /// <summary>
        /// This event is triggered when a working copy version of a document is about to be submitted.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document whose working copy version
        /// will be submitted.</param>
        /// <param name="reassign">A flag that indicates whether the working copy version of the document
        /// will be reassigned after submission.</param>
        /// <returns>False, if the submission of a document version is canceled, otherwise True.</returns>
        bool OnVersionWorkingCopySubmitting(BCDocument document, ref bool reassign);

        /// <summary>
        /// This event is triggered after a working copy version of a document has been submitted.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document whose working copy version
        /// has been submitted.</param>
        /// <param name="reassign">A flag that indicates whether the working copy version of the document
        /// will be reassigned after submission.</param>
        void OnVersionWorkingCopySubmitted(BCDocument document, bool reassign);

        /// <summary>
        /// This event is triggered when the working copy version of a document is about to be revoked.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document whose working copy version
        /// will be revoked.</param>
        /// <param name="reassign">A flag that indicates whether the working copy version of the document
        /// will be reassigned after revocation.</param>
        /// <returns>False, if the working copy version revocation is canceled, otherwise True.</returns>
        bool OnVersionWorkingCopyRevoking(BCDocument document, ref bool reassign);

        /// <summary>
        /// This event is triggered after the working copy version of a document has been revoked.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document whose working copy version
        /// has been revoked.</param>
        /// <param name="reassign">A flag that indicates whether the working copy version of the document
        /// will be reassigned after revocation.</param>
        void OnVersionWorkingCopyRevoked(BCDocument document, bool reassign);

        /// <summary>
        /// This event is triggered when a document version is about to be restored.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document whose version will be
        /// restored.</param>
        /// <param name="version">A BCDocument object that specifies the version that will be used to restore
        /// the working copy version.</param>
        /// <returns>False, if document version restoration is canceled, otherwise True.</returns>
        bool OnVersionRestoring(BCDocument document, BCDocument version);

        /// <summary>
        /// This event is triggered after the working copy version of a document has been restored.
        /// </summary>
        /// <param name="document">A BCDocument object that specifies the document whose working copy version
        /// has been restored.</param>
        /// <param name="version">A BCDocument object that specifies the version that has been used to restore
        /// the working copy version.</param>
        void OnVersionRestored(BCDocument document, BCDocument version);
        #endregion

        #region Work area events

        #region Work area state events

        /// <summary>
        /// This event is triggered when a work area's state is about to change.
        /// </summary>
        /// <param name="workArea">A BCWorkPackage object that specifies the work area whose state will
        /// change.</param>
        /// <param name="transition">A BCWorkPackageTransition object that specifies the new state of the work
        /// area and the type of transition that will be used to reach the new state.</param>
        /// <returns>False, if the work area state change is canceled, otherwise True.</returns>
        bool OnWorkAreaStateChanging(BCWorkPackage workArea, BCWorkPackageTransition transition);

        /// <summary>
        /// This event is triggered after a work area's state has been changed.
        /// </summary>
        /// <param name="workArea">A BCWorkPackage object that specifies the work area whose state has been
        /// changed.</param>
        /// <param name="transition">A BCWorkPackageTransition object that specifies the new state of the work
        /// area and the type of transition that has been used to reach the new state.</param>
        void OnWorkAreaStateChanged(BCWorkPackage workArea, BCWorkPackageTransition transition);
        #endregion

        #region Work area document assign events

        /// <summary>
        /// This event is triggered when a document with a working copy is about to be assigned to a work area.
        /// </summary>
        /// <param name="workArea">A BCWorkPackage object that specifies the work area to which the document
        /// will be assigned.</param>
        /// <param name="document">A BCDocument object that specifies the document that will be assigned to the work area.</param>
        /// <returns>False, if the assignment is canceled, otherwise True.</returns>
        bool OnWorkAreaAssigning(BCWorkPackage workArea, BCDocument document);

        /// <summary>
        /// This event is triggered after a document with a working copy has been assigned to a work area.
        /// </summary>
        /// <param name="workArea">A BCWorkPackage object that specifies the work area to which the document
        /// has been assigned.</param>
        /// <param name="document">A BCDocument object that specifies the document that has been assigned to the work area.</param>
        void OnWorkAreaAssigned(BCWorkPackage workArea, BCDocument document);
        #endregion

        #region Work area document release events

        /// <summary>
        /// This event is triggered when a document's working copy is about to be released from a work area.
        /// </summary>
        /// <param name="workArea">A BCWorkPackage object that specifies the work area from which the document
        /// will be released.</param>
        /// <param name="document">A BCDocument object that specifies the document that will be released from the work
        /// area.</param>
        /// <param name="reassign">A flag that specifies whether the document will be reassigned to the work
        /// area after release.</param>
        /// <returns>False, if the release is canceled, otherwise True.</returns>
        bool OnWorkAreaReleasing(BCWorkPackage workArea, BCDocument document, ref bool reassign);

        /// <summary>
        /// This event is triggered after a document's working copy has been released from a work area.
        /// </summary>
        /// <param name="workArea">A BCWorkPackage object that specifies the work area from which the document
        /// has been released.</param>
        /// <param name="document">A BCDocument object that specifies the document that has been released from
        /// the work area.</param>
        /// <param name="reassign">A flag that specifies whether the document will be reassigned to the work
        /// area after release.</param>
        void OnWorkAreaReleased(BCWorkPackage workArea, BCDocument document, bool reassign);
        #endregion

        #region Work area document discard events

        /// <summary>
        /// This event is triggered when a document's working copy is about to be discarded from a work area.
        /// </summary>
        /// <param name="workArea">A BCWorkPackage object that specifies the work area from which the document
        /// will be discarded.</param>
        /// <param name="document">A BCDocument object that specifies the document that will be discarded from
        /// the work area.</param>
        /// <param name="reassign">A flag that specifies whether the document will be reassigned to the work
        /// area after discard.</param>
        /// <returns>False, if the discard is canceled, otherwise True.</returns>
        bool OnWorkAreaDiscarding(BCWorkPackage workArea, BCDocument document, ref bool reassign);

        /// <summary>
        /// This event is triggered after a document's working copy has been discarded from a work area.
        /// </summary>
        /// <param name="workArea">A BCWorkPackage object that specifies the work area from which the document
        /// has been discarded.</param>
        /// <param name="document">A BCDocument object that specifies the document that has been discarded from
        /// the work area.</param>
        /// <param name="reassign">A flag that specifies whether the document will be reassigned to the work
        /// area after discard.</param>
        void OnWorkAreaDiscarded(BCWorkPackage workArea, BCDocument document, bool reassign);
        #endregion
        #endregion

        #region Security events

        #region Security role events

        /// <summary>
        /// This event is triggered before a user is about to be assigned to a role.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder</param>
        /// <param name="userOrUsergroup">Either user or usergroup to assign the role.</param>
        /// <param name="userRole">The user role to be added.</param>
        /// <returns>False, if the role addition is to be canceled, otherwise True.</returns>
        bool OnSecurityUserRoleAdding(BCRepositoryObject currentObject, string userOrUsergroup, BCUserRole userRole);

        /// <summary>
        /// This event is triggered when a user has been assigned to a role.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder</param>
        /// <param name="userOrUsergroup">Either user or usergroup currently added the role.</param>
        /// <param name="userRole">The user role added.</param>
        void OnSecurityUserRoleAdded(BCRepositoryObject currentObject, string userOrUsergroup, BCUserRole userRole);

        /// <summary>
        /// This event is triggered before a user is about to be removed from a role.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <param name="userOrUsergroup">The user or usergroup to be removed.</param>
        /// <param name="userRole">The user role to be removed.</param>
        /// <returns>False, if the role removal is canceled, otherwise True.</returns>
        bool OnSecurityUserRoleRemoving(BCRepositoryObject currentObject, string userOrUsergroup, BCUserRole userRole);

        /// <summary>
        /// This event is triggered when a user has been removed from a role.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <param name="userOrUsergroup">The user or usergroup removed.</param>
        /// <param name="userRole">The user role removed.</param>
        void OnSecurityUserRoleRemoved(BCRepositoryObject currentObject, string userOrUsergroup, BCUserRole userRole);
        #endregion

        #region Security inheritance events

        /// <summary>
        /// This event is triggered when the security inheritance is about to change.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <param name="enabled">True if the inheritance will be activated.</param>
        /// <returns>False, if security inheritance change is canceled, otherwise True.</returns>
        bool OnSecurityInheritFromParentChanging(BCRepositoryObject currentObject, bool enabled);

        /// <summary>
        /// This event is triggered after the security inheritance has been changed.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <param name="enabled">True if the inheritance has been activated.</param>
        void OnSecurityInheritFromParentChanged(BCRepositoryObject currentObject, bool enabled);
        #endregion

        #region Security wizard events

        /// <summary>
        /// This routine is called when security wizard is loaded.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <returns>Return FALSE if this command is not overriden, otherwise TRUE.</returns>
        bool OnSecurityAssignRolesLoad(BCRepositoryObject currentObject);

        /// <summary>
        /// This routine is called when security wizard is closed.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or 
        /// folder.</param>
        /// <param name="confirm">Indicates that dialog was confirmed.</param>
        /// <returns>Return FALSE if this command is not overriden, otherwise TRUE.</returns>
        bool OnSecurityAssignRolesClose(BCRepositoryObject currentObject, bool confirm);
        #endregion
        #endregion

        #region Workflow events
        /// <summary>
        /// This event is triggered when a document is about to change the workflow state.
        /// </summary>
        /// <param name="document">A BCDocument representing the document.</param>
        /// <param name="source">Current state of the document.</param>
        /// <param name="target">Destination state of the document.</param>
        /// <param name="todoPerson">To do person or rights group.</param>
        /// <param name="comment">Comment for state change.</param>
        /// <returns>Return FALSE if state changer if is cancelled else return TRUE.</returns>
        bool OnWorkflowStateChanging(BCDocument document, DocumentWorkflowFlags source, DocumentWorkflowFlags target,
                                     ref string todoPerson, ref string comment);

        /// <summary>
        /// Workflow state changed.
        /// </summary>
        /// <param name="document">A BCDocument representing the document.</param>
        /// <param name="source">Current state of the document.</param>
        /// <param name="target">Destination state of the document.</param>
        /// <param name="todoPerson">To do person or rights group.</param>
        void OnWorkflowStateChanged(BCDocument document, DocumentWorkflowFlags source, DocumentWorkflowFlags target,
                                    string todoPerson);

        /// <summary>
        /// Asynchronous handler of setting document to do person.
        /// </summary>
        /// <param name="document">A BCDocument representing the document.</param>
        /// <param name="todoPerson">To do person or rights group.</param>
        /// <param name="comment">Comment for state change.</param>
        /// <returns>Return FALSE if state changer if is cancelled else return TRUE.</returns>
        bool OnWorkflowToDoPersonChanging(BCDocument document, ref string todoPerson, ref string comment);

        /// <summary>
        /// Asynchronous handler of successfull setting document to do person.
        /// </summary>
        /// <param name="document">A BCDocument representing the document.</param>
        /// <param name="todoPerson">To do person or rights group.</param>
        void OnWorkflowToDoPersonChanged(BCDocument document, string todoPerson);

        /// <summary>
        /// Asynchronous handler of setting document manager.
        /// </summary>
        /// <param name="document">A BCDocument representing the document.</param>
        /// <param name="manager">Manager or rights group that manages document.</param>
        /// <param name="comment">Comment for state change.</param>
        /// <returns>Return FALSE if state changer if is cancelled else return TRUE.</returns>
        bool OnWorkflowManagerChanging(BCDocument document, ref string manager, ref string comment);

        /// <summary>
        /// Asynchronous handler of successfull setting document manager.
        /// </summary>
        /// <param name="document">A BCDocument representing the document.</param>
        /// <param name="manager">Manager or rights group that manages document.</param>
        void OnWorkflowManagerChanged(BCDocument document, string manager);

        /// <summary>
        /// Happens when document is about to be revoked from the workflow.
        /// </summary>
        /// <param name="document">A BCDocument representing the document.</param>
        /// <returns>Return FALSE if state changer if is cancelled else return TRUE.</returns>
        bool OnWorkflowRevoking(BCDocument document);

        /// <summary>
        /// Happens when document has been revoked from the workflow.
        /// </summary>
        /// <param name="document">A BCDocument representing the document.</param>
        void OnWorkflowRevoked(BCDocument document);


        /// <summary>
        /// Called when a document has to display additional wizard pages for the workflow transition.
        /// </summary>
        /// <param name="transition">The transition for which to display the pages.</param>
        /// <returns>The pages to display.</returns>
        IList<IBCPage> OnWorkflowGetTransitionPages(BCWorkflowTransition transition);

        /// <summary>
        /// Called when a project has to display additional wizard pages for the project workflow transition.
        /// </summary>
        /// <param name="transition">The transition for which to display the pages.</param>
        /// <returns>The pages to display.</returns>
        /// <remarks>If this function is not implemented, the host will display the wizard pages of both the project and
        /// its documents. Unlike documents, the extension will not be presented with the documents' transition,
        /// since these are only standard transitions registered as pre-saved routes.</remarks>
        IList<IBCPage> OnProjectWorkflowGetTransitionPages(BCProjectWorkflowTransition transition);

        /// <summary>
        /// This event is triggered when the workflow wizard for a document is being loaded.
        /// This event allows extensions to update the wizard with user interface controls
        /// that must not be processed by the host. If the control is not handled the host will
        /// process it as a standard msgr control. If the handler returns False, the host will
        /// not process further the control. If an IMPLICIT assignment provided by the host does not apply,
        /// extension may also choose to handle the assignment themselves.
        /// </summary>
        /// <param name="document">The BCDocument object the workflow is being run on.</param>
        /// <param name="transition">The BCWorkflowTransition object to execute.</param>
        /// <returns>True when the control has been handled by the extension; False when not.</returns>
        /// <remarks>Implementations must handle all transition based on the information provided.</remarks>
        /// <seealso cref="OnWorkflowTransitionExecuted"/>
        bool OnWorkflowWizardLoad(BCDocument document, BCWorkflowTransition transition);

        /// <summary>
        /// This event is triggered when a document is being closed.
        /// </summary>
        /// <param name="document">The BCDocument object the workflow is being run on.</param>
        /// <param name="transition">The BCWorkflowTransition object to execute.</param>
        void OnWorkflowWizardClose(BCDocument document, BCWorkflowTransition transition);

        /// <summary>
        /// This event is triggered when a document is about to start a workflow transition.
        /// This event allows extensions to update the transition assignments using the collections
        /// provided. When the collections are empty the host will assign to-do persons and
        /// managers according to the workflow configuration. When the collections are not
        /// empty, the host assume that the transition assignments has been performed already.
        /// To cancel the transition, return False. Implementations should avoid modifying the
        /// document in this handler.
        /// </summary>
        /// <param name="document">The BCDocument object the workflow is being run on.</param>
        /// <param name="transition">The BCWorkflowTransition object to execute.</param>
        /// <param name="todoPersons">A list of usernames for the to-do persons. Pass user:ID to specify a username.</param>
        /// <param name="managers">A list of usernames for the managers. Pass user:ID to specify a username.</param>
        /// <param name="comment">The transition comment.</param>
        /// <returns>When the transition is cancelled False; otherwise True.</returns>
        bool OnWorkflowTransitionExecuting(BCDocument document, BCWorkflowTransition transition,
                                           List<string> todoPersons, List<string> managers, ref string comment);

        /// <summary>
        /// This event is triggered after the document has successfully ran the workflow transition.
        /// </summary>
        /// <param name="document">The BCDocument object the workflow is running on.</param>
        /// <param name="transition">The BCWorkflowTransition object for the executed transition.</param>
        /// <param name="todoPersons">The list of to-do persons after the transition has been executed.</param>
        /// <param name="managers">The list of document managers after the transition has been executed.</param>
        /// <param name="comment">The transition comment.</param>
        void OnWorkflowTransitionExecuted(BCDocument document, BCWorkflowTransition transition,
                                          IEnumerable<string> todoPersons, IEnumerable<string> managers, string comment);

        /// <summary>
        /// This event is triggered when a document is about to be rerouted to another workflow state.
        /// This event allows extensions to update the todo person assignments using the collection
        /// provided. When the collection is empty the host will assign to-do persons
        /// according to the workflow configuration. When the collection is not
        /// empty, the host assume that the transition assignments has been performed already.
        /// To cancel the transition, return False. Implementations should avoid modifying the
        /// document in this handler.
        /// </summary>
        /// <param name="document">The BCDocument object the rerouting is being run on.</param>
        /// <param name="target">The target BCWorkflowState object to reroute to.</param>
        /// <param name="todoPersons">A list of usernames for the to-do persons. Pass user:ID to specify a username.</param>
        /// <param name="comment">The new rerouting comment.</param>
        /// <returns>When the rerouting is cancelled return False; otherwise True.</returns>
        bool OnWorkflowRerouting(BCDocument document, ref BCWorkflowState target, List<string> todoPersons, ref string comment);

        /// <summary>
        /// This event is triggered when a document has been successfully rerouted to another workflow state.
        /// </summary>
        /// <param name="document">The BCDocument object being rerouted.</param>
        /// <param name="target">The target BCWorkflowState object the document has been rerouted to.</param>
        /// <param name="todoPersons">The list of to-do persons after the transition has been executed.</param>
        /// <param name="comment">The transition comment.</param>
        void OnWorkflowRerouted(BCDocument document, BCWorkflowState target, IEnumerable<string> todoPersons, string comment);

        /// <summary>
        /// This event is triggered when a new document revision is being created via workflow, either
        /// by versioning or running the transition. This event allows extensions to update the
        /// comment for the revision.
        /// To cancel creating the new inactive revision, return False. Implementations should avoid
        /// modifying the document in this handler.
        /// </summary>
        /// <param name="document">The BCDocument object the workflow is creating revision on.</param>
        /// <param name="transition">The BCWorkflowTransition object to execute or nil when no transition yet been assigned.</param>
        /// <param name="comment">The version comment.</param>
        /// <returns>When no revision is to be created returns False; otherwise True.</returns>
        bool OnWorkflowRevisionCreating(BCDocument document, BCWorkflowTransition transition, ref string comment);

        /// <summary>
        /// This event is triggered after a new document revision is being created via workflow, either
        /// it is created by versioning or running the transition.
        /// </summary>
        /// <param name="document">The BCDocument object being versioned.</param>
        /// <param name="transition">The BCWorkflowTransition object to execute or nil when no transition.</param>
        /// <param name="comment">The version comment.</param>
        void OnWorkflowRevisionCreated(BCDocument document, BCWorkflowTransition transition, string comment);

        /// <summary>
        /// This event is triggered when to-do persons of the document workflow state are about
        /// to be changed. To cancel the assignment, return False.
        /// </summary>
        /// <param name="document">The BCDocument object the assignments are performed on.</param>
        /// <param name="todoPersons">A list of usernames for the to-do persons. Pass user:ID to specify a username.</param>
        /// <param name="comment">The transition comment.</param>
        /// <returns>False, if the assignment is canceled, otherwise True.</returns>
        bool OnWorkflowToDoPersonsAssigning(BCDocument document, List<string> todoPersons, ref string comment);

        /// <summary>
        /// This event is triggered after to-do persons of the document workflow state have
        /// changed.
        /// </summary>
        /// <param name="document">The BCDocument object the assignments were performed on.</param>
        /// <param name="todoPersons">The list of to-do persons after the assignment was performed.</param>
        /// <param name="comment">The transition comment.</param>
        void OnWorkflowToDoPersonsAssigned(BCDocument document, IEnumerable<string> todoPersons, string comment);

        /// <summary>
        /// This event is triggered when managers of the document workflow state are about
        /// to be changed. To cancel the assignment, return False.
        /// </summary>
        /// <param name="document">The BCDocument object the assignments are being performed on.</param>
        /// <param name="managers">A list of usernames for the managers. Pass user:ID to specify a username.</param>
        /// <param name="comment">The transition comment.</param>
        /// <returns>False, if the assignment is canceled, otherwise True.</returns>
        bool OnWorkflowManagersAssigning(BCDocument document, List<string> managers, ref string comment);

        /// <summary>
        /// This event is triggered after managers of the document workflow state have
        /// changed.
        /// </summary>
        /// <param name="document">The BCDocument object the assignments were performed on.</param>
        /// <param name="managers">The list of managers after the assignment performing was performed.</param>
        /// <param name="comment">The transition comment.</param>
        void OnWorkflowManagersAssigned(BCDocument document, IEnumerable<string> managers, string comment);

        #endregion

        #region Briefcase events

        #region Briefcase creating events

        /// <summary>
        /// Occurs when briefcase is about to be created.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object to be created.</param>
        /// <returns>False if the operation should be cancelled.</returns>
        bool OnBriefcaseCreating(BCRepositoryObject currentObject, BCSBriefcase briefcase);

        /// <summary>
        /// Occurs when a briefcase is closing.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object.</param>
        void OnBriefcaseClosing(BCRepositoryObject currentObject, BCSBriefcase briefcase);

        #endregion

        #region Briefcase opening events

        /// <summary>
        /// Occurs when briefcase is about to be opened.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object to be opened.</param>
        /// <returns>False if the operation should be cancelled.</returns>
        bool OnBriefcaseOpening(BCRepositoryObject currentObject, BCSBriefcase briefcase);

        /// <summary>
        /// Occurs when briefcase has been opened.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object that just has been opened.</param>
        void OnBriefcaseOpened(BCRepositoryObject currentObject, BCSBriefcase briefcase);

        #endregion

        #region Briefcase document adding events

        /// <summary>
        /// Occurs when dcoument is about to be added to a briefcase.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object that document will be added.</param>
        /// <param name="checkout">Instructs whether document will be checked-out.</param>
        /// <returns>False if the operation should be cancelled.</returns>
        bool OnBriefcaseAddingTo(BCRepositoryObject currentObject, BCSBriefcase briefcase, ref bool checkout);

        /// <summary>
        /// Occurs when document has been added to a briefcase.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object that document has been added.</param>
        /// <param name="checkout">Instructs whether document was checked-out.</param>
        void OnBriefcaseAddedTo(BCRepositoryObject currentObject, BCSBriefcase briefcase, bool checkout);

        #endregion

        #region Briefcase properties events

        /// <summary>
        /// Occurs when briefcase property is about to be written.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object.</param>
        /// <param name="propertyName">Name of property being written.</param>
        /// <param name="propertyValue">Value of property being written.</param>
        /// <returns>False if the operation should be cancelled.</returns>
        bool OnBriefcasePropertyWriting(BCRepositoryObject currentObject, BCSBriefcase briefcase, string propertyName,
                                        ref object propertyValue);

        /// <summary>
        /// Occurs when a briefcase property is read.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object.</param>
        /// <param name="propertyName">Name of property being read.</param>
        /// <param name="propertyValue">Value of property being read.</param>
        /// <returns>False if the operation should be cancelled.</returns>
        bool OnBriefcasePropertyRead(BCRepositoryObject currentObject, BCSBriefcase briefcase, string propertyName,
                                     ref object propertyValue);

        #endregion

        #region Briefcase import events

        /// <summary>
        /// Occurs when briefcase object is about to be imported.
        /// </summary>
        /// <param name="currentObject">BCRepositoryObject ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object that will be imported.</param>
        /// <param name="mode">Import mode that is about to be done.</param>
        /// <returns>False if the operation should be cancelled.</returns>
        bool OnBriefcaseImportingFrom(BCRepositoryObject currentObject, BCSBriefcase briefcase, ref SBriefcaseImportMode mode);

        /// <summary>
        /// Occurs when briefcase has been imported.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object that has just been imported.</param>
        /// <param name="mode">Import mode that has just been done.</param>
        void OnBriefcaseImportedFrom(BCRepositoryObject currentObject, BCSBriefcase briefcase, SBriefcaseImportMode mode);

        #endregion

        #region Briefcase transmittal sheet create events

        /// <summary>
        /// Occurs when transmital sheet for briefcase has been created.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object for which transmital sheet was created.</param>
        void OnBriefcaseTransmittalSheetCreated(BCRepositoryObject currentObject, BCSBriefcase briefcase);

        #endregion

        #region Briefcase unlock events

        /// <summary>
        /// Occurs when briefcase is unlocked from beeing sent or imported.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object that has just been unlocked.</param>
        void OnBriefcaseUnlocked(BCRepositoryObject currentObject, BCSBriefcase briefcase);

        #endregion

        #region Briefcase sending events

        /// <summary>
        /// Occurs when briefcase is about to be sent.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object that will be sent.</param>
        /// <returns>False if the operation should be cancelled.</returns>
        bool OnBriefcaseSending(BCRepositoryObject currentObject, BCSBriefcase briefcase);

        /// <summary>
        /// Occurs when briefcase has been sent.
        /// </summary>
        /// <param name="currentObject">BCObjectBase ojbect representing the current document or
        /// folder.</param>
        /// <param name="briefcase">Briefcase object that has just been sent.</param>
        void OnBriefcaseSent(BCRepositoryObject currentObject, BCSBriefcase briefcase);

        #endregion

        #endregion
    }
}
