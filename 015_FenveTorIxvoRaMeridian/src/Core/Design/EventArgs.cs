using System;
using System.Collections.Generic;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Extensions;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
    /// <summary>Event info about the object the host acts on.</summary>
    public class CurrentObjectEventArgs : EventArgs
    {
        public BCRepositoryObject CurrentObject { get; private set; }

        public CurrentObjectEventArgs(BCRepositoryObject currentObject)
        {
            CurrentObject = currentObject;
        }
    }

    /// <summary>Event info about a document.</summary>
    public class DocumentEventArgs : EventArgs
    {
        public BCDocument Document { get; private set; }

        public DocumentEventArgs(BCDocument document)
        {
            Document = document;
        }
    }

    /// <summary>Event info about a folder.</summary>
    public class FolderEventArgs : EventArgs
    {
        public BCFolder Folder { get; private set; }

        public FolderEventArgs(BCFolder folder)
        {
            Folder = folder;
        }
    }

    /// <summary>Event info of copying, deriving, replacing or moving a document to a folder.</summary>
    public class CopyEventArgs : DocumentEventArgs
    {
        public BCFolder Destination { get; private set; }

        public CopyEventArgs(BCDocument document, BCFolder destination) : base(document)
        {
            Destination = destination;
        }
    }

    /// <summary>Event info of copying or moving a folder.</summary>
    public class FolderCopyEventArgs : FolderEventArgs
    {
        public BCFolder Destination { get; private set; }

        public FolderCopyEventArgs(BCFolder folder, BCFolder destination) : base(folder)
        {
            Destination = destination;
        }
    }

    /// <summary>Event info of replacing the content of a document with a file.</summary>
    public class ContentReplaceEventArgs : DocumentEventArgs
    {
        public string FilePath { get; private set; }

        public ContentReplaceEventArgs(BCDocument document, string filePath) : base(document)
        {
            FilePath = filePath;
        }
    }

    /// <summary>Cancelable event info of replacing the content of a document with a file.</summary>
    public class CancelContentReplaceEventArgs : ContentReplaceEventArgs
    {
        public bool Cancel { get; set; }

        public CancelContentReplaceEventArgs(BCDocument document, string filePath) : this(document, filePath, false) { }

        public CancelContentReplaceEventArgs(BCDocument document, string filePath, bool cancel) : base(document, filePath)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Event info of a document copied with its references.</summary>
    public class CopyWithReferencesEventArgs : DocumentEventArgs
    {
        public BCDocument Source { get; private set; }
        public BCDocument OldParent { get; private set; }
        public BCDocument NewParent { get; private set; }

        public CopyWithReferencesEventArgs(BCDocument document, BCDocument source, BCDocument oldParent, BCDocument newParent) : base(document)
        {
            Source = source;
            OldParent = oldParent;
            NewParent = newParent;
        }
    }

    /// <summary>Cancelable event info of copying a document with its references; handlers may change the destination folder.</summary>
    public class CancelCopyWithReferencesEventArgs : DocumentEventArgs
    {
        public BCDocument OldParent { get; private set; }
        public BCDocument NewParent { get; private set; }
        public BCFolder Destination { get; set; }
        public bool Cancel { get; set; }

        public CancelCopyWithReferencesEventArgs(BCDocument document, BCDocument oldParent, BCDocument newParent, BCFolder destination) : this(document, oldParent, newParent, destination, false) { }

        public CancelCopyWithReferencesEventArgs(BCDocument document, BCDocument oldParent, BCDocument newParent, BCFolder destination, bool cancel) : base(document)
        {
            OldParent = oldParent;
            NewParent = newParent;
            Destination = destination;
            Cancel = cancel;
        }
    }

    /// <summary>Event info about a master document and its project copy.</summary>
    public class ProjectCopyEventArgs : DocumentEventArgs
    {
        public BCDocument ProjectCopy { get; private set; }

        public ProjectCopyEventArgs(BCDocument document, BCDocument projectCopy) : base(document)
        {
            ProjectCopy = projectCopy;
        }
    }

    /// <summary>Event info of releasing a project copy to its master document.</summary>
    public class ReleaseToMasterEventArgs : DocumentEventArgs
    {
        public BCDocument Master { get; private set; }
        public bool ProjectCopyChanged { get; private set; }

        public ReleaseToMasterEventArgs(BCDocument document, BCDocument master, bool projectCopyChanged) : base(document)
        {
            Master = master;
            ProjectCopyChanged = projectCopyChanged;
        }
    }

    /// <summary>Cancelable event info of releasing a project copy to its master document.</summary>
    public class CancelReleaseToMasterEventArgs : ReleaseToMasterEventArgs
    {
        public bool Cancel { get; set; }

        public CancelReleaseToMasterEventArgs(BCDocument document, BCDocument master, bool projectCopyChanged) : this(document, master, projectCopyChanged, false) { }

        public CancelReleaseToMasterEventArgs(BCDocument document, BCDocument master, bool projectCopyChanged, bool cancel) : base(document, master, projectCopyChanged)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Event info of changing the document type: the new type before the change, the old type after it.</summary>
    public class DocumentTypeChangeEventArgs : DocumentEventArgs
    {
        public BCDocumentType DocumentType { get; private set; }

        public DocumentTypeChangeEventArgs(BCDocument document, BCDocumentType documentType) : base(document)
        {
            DocumentType = documentType;
        }
    }

    /// <summary>Event info of restoring a version of a document.</summary>
    public class VersionRestoreEventArgs : DocumentEventArgs
    {
        public BCDocument Version { get; private set; }

        public VersionRestoreEventArgs(BCDocument document, BCDocument version) : base(document)
        {
            Version = version;
        }
    }

    /// <summary>Event info of submitting or revoking a working copy.</summary>
    public class ReassignEventArgs : DocumentEventArgs
    {
        public bool Reassign { get; set; }

        public ReassignEventArgs(BCDocument document, bool reassign) : base(document)
        {
            Reassign = reassign;
        }
    }

    /// <summary>Cancelable event info of submitting or revoking a working copy; handlers may change Reassign.</summary>
    public class CancelReassignEventArgs : ReassignEventArgs
    {
        public bool Cancel { get; set; }

        public CancelReassignEventArgs(BCDocument document, bool reassign) : this(document, reassign, false) { }

        public CancelReassignEventArgs(BCDocument document, bool reassign, bool cancel) : base(document, reassign)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Event info of an action on a part of a hybrid document.</summary>
    public class HybridDocumentEventArgs : EventArgs
    {
        public HybridActionKind Action { get; private set; }
        public string PartName { get; private set; }

        public HybridDocumentEventArgs(HybridActionKind action, string partName)
        {
            Action = action;
            PartName = partName;
        }
    }

    /// <summary>Cancelable event info of an action on a part of a hybrid document.</summary>
    public class CancelHybridDocumentEventArgs : HybridDocumentEventArgs
    {
        public bool Cancel { get; set; }

        public CancelHybridDocumentEventArgs(HybridActionKind action, string partName) : this(action, partName, false) { }

        public CancelHybridDocumentEventArgs(HybridActionKind action, string partName, bool cancel) : base(action, partName)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Event info of a document workflow transition.</summary>
    public class WorkflowTransitionEventArgs : DocumentEventArgs
    {
        public BCWorkflowTransition Transition { get; private set; }

        public WorkflowTransitionEventArgs(BCDocument document, BCWorkflowTransition transition) : base(document)
        {
            Transition = transition;
        }
    }

    /// <summary>Event info of changing the workflow state of a document.</summary>
    public class WorkflowStateChangeEventArgs : DocumentEventArgs
    {
        public DocumentWorkflowFlags Source { get; private set; }
        public DocumentWorkflowFlags Target { get; private set; }
        public string Person { get; set; }

        public WorkflowStateChangeEventArgs(BCDocument document, DocumentWorkflowFlags source, DocumentWorkflowFlags target, string person) : base(document)
        {
            Source = source;
            Target = target;
            Person = person;
        }
    }

    /// <summary>Cancelable event info of changing the workflow state; handlers may change the person and the comment.</summary>
    public class CancelWorkflowStateChangeEventArgs : WorkflowStateChangeEventArgs
    {
        public string Comment { get; set; }
        public bool Cancel { get; set; }

        public CancelWorkflowStateChangeEventArgs(BCDocument document, DocumentWorkflowFlags source, DocumentWorkflowFlags target, string person, string comment) : this(document, source, target, person, comment, false) { }

        public CancelWorkflowStateChangeEventArgs(BCDocument document, DocumentWorkflowFlags source, DocumentWorkflowFlags target, string person, string comment, bool cancel) : base(document, source, target, person)
        {
            Comment = comment;
            Cancel = cancel;
        }
    }

    /// <summary>Event info of changing the to-do person or the manager of a document.</summary>
    public class WorkflowPersonChangeEventArgs : DocumentEventArgs
    {
        public string Person { get; set; }

        public WorkflowPersonChangeEventArgs(BCDocument document, string person) : base(document)
        {
            Person = person;
        }
    }

    /// <summary>Cancelable event info of changing the to-do person or the manager; handlers may change the person and the comment.</summary>
    public class CancelWorkflowPersonChangeEventArgs : WorkflowPersonChangeEventArgs
    {
        public string Comment { get; set; }
        public bool Cancel { get; set; }

        public CancelWorkflowPersonChangeEventArgs(BCDocument document, string person, string comment) : this(document, person, comment, false) { }

        public CancelWorkflowPersonChangeEventArgs(BCDocument document, string person, string comment, bool cancel) : base(document, person)
        {
            Comment = comment;
            Cancel = cancel;
        }
    }

    /// <summary>Event info of assigning to-do persons or managers to a document.</summary>
    public class WorkflowPersonsAssignEventArgs : DocumentEventArgs
    {
        public IEnumerable<string> Persons { get; private set; }
        public string Comment { get; set; }

        public WorkflowPersonsAssignEventArgs(BCDocument document, IEnumerable<string> persons, string comment) : base(document)
        {
            Persons = persons;
            Comment = comment;
        }
    }

    /// <summary>Cancelable event info of assigning to-do persons or managers; handlers may change the comment.</summary>
    public class CancelWorkflowPersonsAssignEventArgs : WorkflowPersonsAssignEventArgs
    {
        public bool Cancel { get; set; }

        public CancelWorkflowPersonsAssignEventArgs(BCDocument document, IEnumerable<string> persons, string comment) : this(document, persons, comment, false) { }

        public CancelWorkflowPersonsAssignEventArgs(BCDocument document, IEnumerable<string> persons, string comment, bool cancel) : base(document, persons, comment)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Event info of executing a workflow transition.</summary>
    public class WorkflowTransitionExecuteEventArgs : WorkflowTransitionEventArgs
    {
        public IEnumerable<string> ToDoPersons { get; private set; }
        public IEnumerable<string> Managers { get; private set; }
        public string Comment { get; set; }

        public WorkflowTransitionExecuteEventArgs(BCDocument document, BCWorkflowTransition transition, IEnumerable<string> toDoPersons, IEnumerable<string> managers, string comment) : base(document, transition)
        {
            ToDoPersons = toDoPersons;
            Managers = managers;
            Comment = comment;
        }
    }

    /// <summary>Cancelable event info of executing a workflow transition; handlers may change the comment.</summary>
    public class CancelWorkflowTransitionExecuteEventArgs : WorkflowTransitionExecuteEventArgs
    {
        public bool Cancel { get; set; }

        public CancelWorkflowTransitionExecuteEventArgs(BCDocument document, BCWorkflowTransition transition, IEnumerable<string> toDoPersons, IEnumerable<string> managers, string comment) : this(document, transition, toDoPersons, managers, comment, false) { }

        public CancelWorkflowTransitionExecuteEventArgs(BCDocument document, BCWorkflowTransition transition, IEnumerable<string> toDoPersons, IEnumerable<string> managers, string comment, bool cancel) : base(document, transition, toDoPersons, managers, comment)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Event info of rerouting a document to another workflow state.</summary>
    public class WorkflowRerouteEventArgs : DocumentEventArgs
    {
        public BCWorkflowState Target { get; set; }
        public IEnumerable<string> ToDoPersons { get; private set; }
        public string Comment { get; set; }

        public WorkflowRerouteEventArgs(BCDocument document, BCWorkflowState target, IEnumerable<string> toDoPersons, string comment) : base(document)
        {
            Target = target;
            ToDoPersons = toDoPersons;
            Comment = comment;
        }
    }

    /// <summary>Cancelable event info of rerouting; handlers may change the target state and the comment.</summary>
    public class CancelWorkflowRerouteEventArgs : WorkflowRerouteEventArgs
    {
        public bool Cancel { get; set; }

        public CancelWorkflowRerouteEventArgs(BCDocument document, BCWorkflowState target, IEnumerable<string> toDoPersons, string comment) : this(document, target, toDoPersons, comment, false) { }

        public CancelWorkflowRerouteEventArgs(BCDocument document, BCWorkflowState target, IEnumerable<string> toDoPersons, string comment, bool cancel) : base(document, target, toDoPersons, comment)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Event info of a new revision made by a workflow transition.</summary>
    public class WorkflowRevisionEventArgs : WorkflowTransitionEventArgs
    {
        public string Comment { get; set; }

        public WorkflowRevisionEventArgs(BCDocument document, BCWorkflowTransition transition, string comment) : base(document, transition)
        {
            Comment = comment;
        }
    }

    /// <summary>Cancelable event info of a new revision; handlers may change the comment.</summary>
    public class CancelWorkflowRevisionEventArgs : WorkflowRevisionEventArgs
    {
        public bool Cancel { get; set; }

        public CancelWorkflowRevisionEventArgs(BCDocument document, BCWorkflowTransition transition, string comment) : this(document, transition, comment, false) { }

        public CancelWorkflowRevisionEventArgs(BCDocument document, BCWorkflowTransition transition, string comment, bool cancel) : base(document, transition, comment)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Asks the handlers for the wizard pages of a document workflow transition; they add them to Pages.</summary>
    public class WorkflowTransitionPagesEventArgs : EventArgs
    {
        public BCWorkflowTransition Transition { get; private set; }
        public List<IBCPage> Pages { get; private set; }

        public WorkflowTransitionPagesEventArgs(BCWorkflowTransition transition)
        {
            Transition = transition;
            Pages = new List<IBCPage>();
        }
    }

    /// <summary>Asks the handlers for the wizard pages of a project workflow transition; they add them to Pages.</summary>
    public class ProjectWorkflowTransitionPagesEventArgs : EventArgs
    {
        public BCProjectWorkflowTransition Transition { get; private set; }
        public List<IBCPage> Pages { get; private set; }

        public ProjectWorkflowTransitionPagesEventArgs(BCProjectWorkflowTransition transition)
        {
            Transition = transition;
            Pages = new List<IBCPage>();
        }
    }

    /// <summary>Event info of adding or removing a user role.</summary>
    public class UserRoleEventArgs : CurrentObjectEventArgs
    {
        public string UserOrGroup { get; private set; }
        public BCUserRole UserRole { get; private set; }

        public UserRoleEventArgs(BCRepositoryObject currentObject, string userOrGroup, BCUserRole userRole) : base(currentObject)
        {
            UserOrGroup = userOrGroup;
            UserRole = userRole;
        }
    }

    /// <summary>Cancelable event info of adding or removing a user role.</summary>
    public class CancelUserRoleEventArgs : UserRoleEventArgs
    {
        public bool Cancel { get; set; }

        public CancelUserRoleEventArgs(BCRepositoryObject currentObject, string userOrGroup, BCUserRole userRole) : this(currentObject, userOrGroup, userRole, false) { }

        public CancelUserRoleEventArgs(BCRepositoryObject currentObject, string userOrGroup, BCUserRole userRole, bool cancel) : base(currentObject, userOrGroup, userRole)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Event info of switching the inheritance of roles from the parent.</summary>
    public class InheritFromParentEventArgs : CurrentObjectEventArgs
    {
        public bool Enabled { get; private set; }

        public InheritFromParentEventArgs(BCRepositoryObject currentObject, bool enabled) : base(currentObject)
        {
            Enabled = enabled;
        }
    }

    /// <summary>Cancelable event info of switching the inheritance of roles from the parent.</summary>
    public class CancelInheritFromParentEventArgs : InheritFromParentEventArgs
    {
        public bool Cancel { get; set; }

        public CancelInheritFromParentEventArgs(BCRepositoryObject currentObject, bool enabled) : this(currentObject, enabled, false) { }

        public CancelInheritFromParentEventArgs(BCRepositoryObject currentObject, bool enabled, bool cancel) : base(currentObject, enabled)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Cancelable event info of closing the assign roles page; the host passes Cancel true when the user did not confirm.</summary>
    public class CancelAssignRolesCloseEventArgs : CurrentObjectEventArgs
    {
        public bool Cancel { get; set; }

        public CancelAssignRolesCloseEventArgs(BCRepositoryObject currentObject) : this(currentObject, false) { }

        public CancelAssignRolesCloseEventArgs(BCRepositoryObject currentObject, bool cancel) : base(currentObject)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Event info about a briefcase.</summary>
    public class BriefcaseEventArgs : CurrentObjectEventArgs
    {
        public BCSBriefcase Briefcase { get; private set; }

        public BriefcaseEventArgs(BCRepositoryObject currentObject, BCSBriefcase briefcase) : base(currentObject)
        {
            Briefcase = briefcase;
        }
    }

    /// <summary>Event info of adding a document to a briefcase.</summary>
    public class IncludeToBriefcaseEventArgs : BriefcaseEventArgs
    {
        public bool CheckOut { get; set; }

        public IncludeToBriefcaseEventArgs(BCRepositoryObject currentObject, BCSBriefcase briefcase, bool checkOut) : base(currentObject, briefcase)
        {
            CheckOut = checkOut;
        }
    }

    /// <summary>Cancelable event info of adding a document to a briefcase; handlers may change check-out and whether the content is left out.</summary>
    public class CancelIncludeToBriefcaseEventArgs : IncludeToBriefcaseEventArgs
    {
        public bool SkipContent { get; set; }
        public bool Cancel { get; set; }

        public CancelIncludeToBriefcaseEventArgs(BCRepositoryObject currentObject, BCSBriefcase briefcase, bool checkOut, bool skipContent) : this(currentObject, briefcase, checkOut, skipContent, false) { }

        public CancelIncludeToBriefcaseEventArgs(BCRepositoryObject currentObject, BCSBriefcase briefcase, bool checkOut, bool skipContent, bool cancel) : base(currentObject, briefcase, checkOut)
        {
            SkipContent = skipContent;
            Cancel = cancel;
        }
    }

    /// <summary>Cancelable event info of writing a property to or reading it from a briefcase; handlers may change the value.</summary>
    public class CancelBriefcasePropertyEventArgs : CancelBriefcaseEventArgs
    {
        public string PropertyName { get; private set; }
        public object PropertyValue { get; set; }

        public CancelBriefcasePropertyEventArgs(BCRepositoryObject currentObject, BCSBriefcase briefcase, string propertyName, object propertyValue) : base(currentObject, briefcase)
        {
            PropertyName = propertyName;
            PropertyValue = propertyValue;
        }
    }

    /// <summary>Event info of importing from a briefcase.</summary>
    public class ImportFromBriefcaseEventArgs : BriefcaseEventArgs
    {
        public SBriefcaseImportMode Mode { get; private set; }

        public ImportFromBriefcaseEventArgs(BCRepositoryObject currentObject, BCSBriefcase briefcase, SBriefcaseImportMode mode) : base(currentObject, briefcase)
        {
            Mode = mode;
        }
    }

    /// <summary>Cancelable event info of calculating the display name of a new object; handlers may set it.</summary>
    public class CancelDisplayNameCalculateEventArgs : CurrentObjectEventArgs
    {
        public string DisplayName { get; set; }
        public bool Cancel { get; set; }

        public CancelDisplayNameCalculateEventArgs(BCRepositoryObject currentObject, string displayName) : this(currentObject, displayName, false) { }

        public CancelDisplayNameCalculateEventArgs(BCRepositoryObject currentObject, string displayName, bool cancel) : base(currentObject)
        {
            DisplayName = displayName;
            Cancel = cancel;
        }
    }

    /// <summary>Cancelable event info of calculating the location of a new object; handlers may set it.</summary>
    public class CancelLocationCalculateEventArgs : CurrentObjectEventArgs
    {
        public string Location { get; set; }
        public bool Cancel { get; set; }

        public CancelLocationCalculateEventArgs(BCRepositoryObject currentObject, string location) : this(currentObject, location, false) { }

        public CancelLocationCalculateEventArgs(BCRepositoryObject currentObject, string location, bool cancel) : base(currentObject)
        {
            Location = location;
            Cancel = cancel;
        }
    }

    /// <summary>Cancelable event info of loading the new object wizard.</summary>
    public class CancelWizardLoadEventArgs : CurrentObjectEventArgs
    {
        public BCFolder Parent { get; private set; }
        public bool CalculateDisplayName { get; set; }
        public bool CalculateLocation { get; set; }
        public bool Cancel { get; set; }

        public CancelWizardLoadEventArgs(BCRepositoryObject currentObject, BCFolder parent, bool calculateDisplayName, bool calculateLocation) : this(currentObject, parent, calculateDisplayName, calculateLocation, false) { }

        public CancelWizardLoadEventArgs(BCRepositoryObject currentObject, BCFolder parent, bool calculateDisplayName, bool calculateLocation, bool cancel) : base(currentObject)
        {
            Parent = parent;
            CalculateDisplayName = calculateDisplayName;
            CalculateLocation = calculateLocation;
            Cancel = cancel;
        }
    }

    /// <summary>Cancelable event info of renaming an object.</summary>
    public class CancelRenameEventArgs : CurrentObjectEventArgs
    {
        public string NewDisplayName { get; private set; }
        public bool Cancel { get; set; }

        public CancelRenameEventArgs(BCRepositoryObject currentObject, string newDisplayName) : this(currentObject, newDisplayName, false) { }

        public CancelRenameEventArgs(BCRepositoryObject currentObject, string newDisplayName, bool cancel) : base(currentObject)
        {
            NewDisplayName = newDisplayName;
            Cancel = cancel;
        }
    }

    /// <summary>Cancelable event info of invoking a verb on an object.</summary>
    public class CancelInvokeEventArgs : CurrentObjectEventArgs
    {
        public string Verb { get; private set; }
        public bool Cancel { get; set; }

        public CancelInvokeEventArgs(BCRepositoryObject currentObject, string verb) : this(currentObject, verb, false) { }

        public CancelInvokeEventArgs(BCRepositoryObject currentObject, string verb, bool cancel) : base(currentObject)
        {
            Verb = verb;
            Cancel = cancel;
        }
    }

    /// <summary>Event info of assigning a document to a work area.</summary>
    public class AssignToWorkAreaEventArgs : DocumentEventArgs
    {
        public BCWorkPackage WorkPackage { get; private set; }

        public AssignToWorkAreaEventArgs(BCWorkPackage workPackage, BCDocument document) : base(document)
        {
            WorkPackage = workPackage;
        }
    }

    /// <summary>Event info of a work area state transition.</summary>
    public class WorkAreaTransitionEventArgs : EventArgs
    {
        public BCWorkPackage WorkPackage { get; private set; }
        public BCWorkPackageTransition Transition { get; private set; }

        public WorkAreaTransitionEventArgs(BCWorkPackage workPackage, BCWorkPackageTransition transition)
        {
            WorkPackage = workPackage;
            Transition = transition;
        }
    }

    /// <summary>Event info of releasing or discarding a document of a work area.</summary>
    public class ReassignToWorkAreaEventArgs : AssignToWorkAreaEventArgs
    {
        public bool Reassign { get; set; }

        public ReassignToWorkAreaEventArgs(BCWorkPackage workPackage, BCDocument document, bool reassign) : base(workPackage, document)
        {
            Reassign = reassign;
        }
    }

    /// <summary>Cancelable event info of releasing or discarding a document of a work area; handlers may change Reassign.</summary>
    public class CancelReassignToWorkAreaEventArgs : ReassignToWorkAreaEventArgs
    {
        public bool Cancel { get; set; }

        public CancelReassignToWorkAreaEventArgs(BCWorkPackage workPackage, BCDocument document, bool reassign) : this(workPackage, document, reassign, false) { }

        public CancelReassignToWorkAreaEventArgs(BCWorkPackage workPackage, BCDocument document, bool reassign, bool cancel) : base(workPackage, document, reassign)
        {
            Cancel = cancel;
        }
    }

    /// <summary>Event info of a command of an extension.</summary>
    public class CommandEventArgs : CurrentObjectEventArgs
    {
        public IBCExtensionHost Host { get; private set; }

        public CommandEventArgs(BCRepositoryObject currentObject, IBCExtensionHost host) : base(currentObject)
        {
            Host = host;
        }
    }

    /// <summary>Event info of a command item of an extension.</summary>
    public class CommandItemEventArgs : CommandEventArgs
    {
        public BCExtensionCommandItem Command { get; private set; }

        public CommandItemEventArgs(BCRepositoryObject currentObject, IBCExtensionHost host, BCExtensionCommandItem command) : base(currentObject, host)
        {
            Command = command;
        }
    }

    /// <summary>Event info of initializing the data of an extension or a page.</summary>
    public class InitializeEventArgs : EventArgs
    {
        public IBCExtensionHost ExtensionHost { get; private set; }

        public InitializeEventArgs(IBCExtensionHost extensionHost)
        {
            ExtensionHost = extensionHost;
        }
    }

    /// <summary>Event info of showing an extension page.</summary>
    public class PageShowEventArgs : EventArgs
    {
        public bool FirstShow { get; private set; }

        public PageShowEventArgs(bool firstShow)
        {
            FirstShow = firstShow;
        }
    }

    /// <summary>Event info of registering or unregistering an extension.</summary>
    public class ExtensionRegisterEventArgs : EventArgs
    {
        public BCEnvironment Environment { get; private set; }
        public BCComRef ExtensionRef { get; private set; }

        public ExtensionRegisterEventArgs(BCEnvironment environment, BCComRef extensionRef)
        {
            Environment = environment;
            ExtensionRef = extensionRef;
        }
    }

    /// <summary>Asks the handlers for the registration status of an extension; it stays Registered unless a handler sets it.</summary>
    public class ExtensionRegisterStatusEventArgs : ExtensionRegisterEventArgs
    {
        public RegistrationStatus Status { get; set; }

        public ExtensionRegisterStatusEventArgs(BCEnvironment environment, BCComRef extensionRef) : base(environment, extensionRef)
        {
            Status = RegistrationStatus.Registered;
        }
    }
}
