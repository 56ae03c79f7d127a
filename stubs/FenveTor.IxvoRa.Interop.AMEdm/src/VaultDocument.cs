// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the members of the VaultDocument object, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    internal partial class VaultDocument : AMDocument, IAMFSObject, IAMVersionable5, IAMDocumentWorkFlow3, IAMHybridDocument3, IAMRetentionControl, IAMDocumentConfigurableWorkflow
    {
        private readonly StandInState State = new StandInState("VaultDocument");

        public object GetStream(object renditionStorage, int p2)
        {
            throw State.NotKept("GetStream");
        }

        public object Repository
        {
            get { return State.Get<object>("Repository"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS>("AccessRights"); }
        }

        public void BeginNewRedlineVersion()
        {
            throw State.NotKept("BeginNewRedlineVersion");
        }

        public void BeginNewThumbnailVersion()
        {
            throw State.NotKept("BeginNewThumbnailVersion");
        }

        public bool CanEditContent
        {
            get { return UserHasPrivilege("_DOCUMENT_EDIT"); }
        }

        public bool CanEditRedlines
        {
            get { return UserHasPrivilege("_DOCUMENT_EDITREDLINESOUTSIDEWF"); }
        }

        public bool CanViewContent
        {
            get { return UserHasPrivilege("_DOCUMENT_VIEWCONTENT"); }
        }

        public bool CanViewRedlines
        {
            get { return UserHasPrivilege("_DOCUMENT_VIEWREDLINES"); }
        }

        public IAMDocument5 CopyEx(IAMFolder4 p1, int p2)
        {
            throw State.NotKept("CopyEx");
        }

        public void DeleteOutGoingDocRefWithID(string docRefID)
        {
            throw State.NotKept("DeleteOutGoingDocRefWithID");
        }

        public IAMDocument5 DeriveEx(IAMFolder4 p1, int p2)
        {
            throw State.NotKept("DeriveEx");
        }

        /// <summary>The display name of the document's type.</summary>
        public string DocumentTypeDisplayName
        {
            get { return ((IAMDocumentType6)DocumentType).DisplayName; }
        }

        /// <summary>The name of the document's type.</summary>
        public string DocumentTypeName
        {
            get { return ((IAMDocumentType6)DocumentType).Name; }
        }

        public void EndNewRedlineVersion(bool abort)
        {
            throw State.NotKept("EndNewRedlineVersion");
        }

        public void EndNewThumbnailVersion(bool abort)
        {
            throw State.NotKept("EndNewThumbnailVersion");
        }

        public void GetDocumentInfo(int p1, out int theFlags, out System.DateTime modifiedDate, out string lockID, out string path)
        {
            throw State.NotKept("GetDocumentInfo");
        }

        public bool HasRedlines
        {
            get { return State.Get<bool>("HasRedlines"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection IncomingDocRefs(IAMDocRefType4 p1, bool recursive)
        {
            throw State.NotKept("IncomingDocRefs");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection IncomingDocuments(IAMDocRefType4 p1, bool recursive)
        {
            throw State.NotKept("IncomingDocuments");
        }

        /// <summary>The lock of the document, kept as its property AMDocumentPropertySet._DOCLOCKID.</summary>
        public string LockID
        {
            get { return Value("AMDocumentPropertySet._DOCLOCKID") as string; }
            set { var stored = _store.PropertyValues(_id); lock (stored) stored["AMDocumentPropertySet._DOCLOCKID"] = value; }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection OutgoingDocRefs(IAMDocRefType4 p1, bool recursive)
        {
            throw State.NotKept("OutgoingDocRefs");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection OutgoingDocuments(IAMDocRefType4 p1, bool recursive)
        {
            throw State.NotKept("OutgoingDocuments");
        }

        public FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS RedlineAccessRights
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS>("RedlineAccessRights"); }
        }

        public object ReplaceEx(IAMFolder4 p1, int p2)
        {
            throw State.NotKept("ReplaceEx");
        }

        public void SaveProperties(FenveTor.IxvoRa.Interop.AMOm.AMPropertyCollection theCollection)
        {
            throw State.NotKept("SaveProperties");
        }

        public void SetFullTextReindex()
        {
            throw State.NotKept("SetFullTextReindex");
        }

        public string Status
        {
            get { return State.Get<string>("Status"); }
        }

        public System.DateTime ThumbnailUpdated
        {
            get { return State.Get<System.DateTime>("ThumbnailUpdated"); }
            set { State.Set("ThumbnailUpdated", value); }
        }

        public string ViewerData
        {
            get { return State.Get<string>("ViewerData"); }
            set { State.Set("ViewerData", value); }
        }

        public bool get_HasRedlineData(bool updateHasRedlines)
        {
            throw State.NotKept("get_HasRedlineData");
        }

        public object get_NavigationPath(IAMNavigationView2 theNavigationView)
        {
            throw State.NotKept("get_NavigationPath");
        }

        public bool CanEditRenditionRedlines
        {
            get { return UserHasPrivilege("_DOCUMENT_EDITRENDITIONREDLINES"); }
        }

        public bool Archive
        {
            get { return State.Get<bool>("Archive"); }
            set { State.Set("Archive", value); }
        }

        public IAMFSObject Copy(IAMFolder4 p1)
        {
            throw State.NotKept("Copy");
        }

        public string FileType
        {
            get { return State.Get<string>("FileType"); }
            set { State.Set("FileType", value); }
        }

        public string ImportedFrom
        {
            get { return State.Get<string>("ImportedFrom"); }
            set { State.Set("ImportedFrom", value); }
        }

        public void BeginDraftVersionWithComment(string message, out string nextVersionNumber)
        {
            throw State.NotKept("BeginDraftVersionWithComment");
        }

        public void BeginDraftVersion(out string nextVersionNumber)
        {
            throw State.NotKept("BeginDraftVersion");
        }

        public bool CanRevise
        {
            get { return State.Get<bool>("CanRevise"); }
        }

        public string ContextPath
        {
            get { return State.Get<string>("ContextPath"); }
        }

        public AMWorkPackage CurrentWorkPackage
        {
            get { return State.Get<AMWorkPackage>("CurrentWorkPackage"); }
        }

        public System.DateTime EffectivityEnd
        {
            get { return State.Get<System.DateTime>("EffectivityEnd"); }
        }

        public System.DateTime EffectivityStart
        {
            get { return State.Get<System.DateTime>("EffectivityStart"); }
        }

        public void EndDocumentDraftVersion(int p1, string message)
        {
            throw State.NotKept("EndDocumentDraftVersion");
        }

        public void Freeze()
        {
            throw State.NotKept("Freeze");
        }

        public bool InAnyWorkPackage
        {
            get { return State.Get<bool>("InAnyWorkPackage"); }
        }

        public bool InCurrentWorkPackage
        {
            get { return State.Get<bool>("InCurrentWorkPackage"); }
        }

        public bool InSubWorkPackage
        {
            get { return State.Get<bool>("InSubWorkPackage"); }
        }

        public bool IsFrozen
        {
            get { return State.Get<bool>("IsFrozen"); }
        }

        public bool IsUnderRevisionByAnyone
        {
            get { return State.Get<bool>("IsUnderRevisionByAnyone"); }
        }

        public void MoveDocumentToWorklist(AMWorkList p1, string message)
        {
            throw State.NotKept("MoveDocumentToWorklist");
        }

        public string NextSubmittedVersionNr
        {
            get { return State.Get<string>("NextSubmittedVersionNr"); }
        }

        public string RepositoryContextPath
        {
            get { return State.Get<string>("RepositoryContextPath"); }
        }

        public void RestoreVersion(IAMVersionable p1)
        {
            throw State.NotKept("RestoreVersion");
        }

        public System.DateTime SubmitDateTime
        {
            get { return State.Get<System.DateTime>("SubmitDateTime"); }
        }

        public string SubmitPerson
        {
            get { return State.Get<string>("SubmitPerson"); }
        }

        public string SubmitReleaseContext
        {
            get { return State.Get<string>("SubmitReleaseContext"); }
        }

        public System.DateTime SubmitReleaseDateTime
        {
            get { return State.Get<System.DateTime>("SubmitReleaseDateTime"); }
        }

        public string SubmitReleasePerson
        {
            get { return State.Get<string>("SubmitReleasePerson"); }
        }

        public string SubmittedFromWLOf
        {
            get { return State.Get<string>("SubmittedFromWLOf"); }
        }

        public bool UnderRevisionByMe
        {
            get { return State.Get<bool>("UnderRevisionByMe"); }
        }

        public string UnderRevisionBy
        {
            get { return State.Get<string>("UnderRevisionBy"); }
        }

        public int VersionCount
        {
            get { return State.Get<int>("VersionCount"); }
        }

        public string VersionName
        {
            get { return State.Get<string>("VersionName"); }
            set { State.Set("VersionName", value); }
        }

        /// <summary>The number of the document's version, kept as its property AMVersionablePropertySet._VERSIONNUMBER.</summary>
        public string VersionNr
        {
            get { return System.Convert.ToString(Value("AMVersionablePropertySet._VERSIONNUMBER")); }
            set { var stored = _store.PropertyValues(_id); lock (stored) stored["AMVersionablePropertySet._VERSIONNUMBER"] = value; }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection Versions
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("Versions"); }
        }

        public string WCCreatedBy
        {
            get { return State.Get<string>("WCCreatedBy"); }
        }

        public string WorkPackageName
        {
            get { return State.Get<string>("WorkPackageName"); }
        }

        public string WorkPackagePath
        {
            get { return State.Get<string>("WorkPackagePath"); }
        }

        public void AddComment(string comment)
        {
            throw State.NotKept("AddComment");
        }

        public void AddToLogWithComment(string message, bool timeStamp)
        {
            throw State.NotKept("AddToLogWithComment");
        }

        public void AddToLogWithTimeStamp(string message)
        {
            throw State.NotKept("AddToLogWithTimeStamp");
        }

        public void AddToLog(string message)
        {
            throw State.NotKept("AddToLog");
        }

        public bool CanChangeTodoPerson()
        {
            throw State.NotKept("CanChangeTodoPerson");
        }

        public void ChangeState(DWF_STATES p1, string message, string todoUserName)
        {
            throw State.NotKept("ChangeState");
        }

        public void ChangeTodoPerson(string todoUserName, string message)
        {
            throw State.NotKept("ChangeTodoPerson");
        }

        public void ClearLog()
        {
            throw State.NotKept("ClearLog");
        }

        public string Comment
        {
            get { return State.Get<string>("Comment"); }
        }

        public object GetPossibleStateUsers(DWF_STATES p1)
        {
            throw State.NotKept("GetPossibleStateUsers");
        }

        public void InitState(DWF_STATES p1, string todoUserName, string managerUserName)
        {
            throw State.NotKept("InitState");
        }

        public string Log
        {
            get { return State.Get<string>("Log"); }
        }

        public string Manager
        {
            get { return State.Get<string>("Manager"); }
            set { State.Set("Manager", value); }
        }

        public DWF_STATES PossibleNextStates
        {
            get { return State.Get<DWF_STATES>("PossibleNextStates"); }
        }

        public void Revoke()
        {
            throw State.NotKept("Revoke");
        }

        public void SetStateToReleased(string message)
        {
            throw State.NotKept("SetStateToReleased");
        }

        public string StatusText
        {
            get { return State.Get<string>("StatusText"); }
        }

        DWF_STATES IAMDocumentWorkFlow3.Status
        {
            get { return State.Get<DWF_STATES>("IAMDocumentWorkFlow3.Status"); }
        }

        public string TodoAction
        {
            get { return State.Get<string>("TodoAction"); }
        }

        public string TodoPerson
        {
            get { return State.Get<string>("TodoPerson"); }
            set { State.Set("TodoPerson", value); }
        }

        public AMDocument AttachPart(string objectID)
        {
            throw State.NotKept("AttachPart");
        }

        public void ConvertToMainPart()
        {
            throw State.NotKept("ConvertToMainPart");
        }

        public AMDocument CreateHybridPart(string displayName)
        {
            throw State.NotKept("CreateHybridPart");
        }

        public void DeletePart(string objectID)
        {
            throw State.NotKept("DeletePart");
        }

        public AMDocument DetachPart(string objectID, IAMDocumentType6 p2)
        {
            throw State.NotKept("DetachPart");
        }

        public string GetParentID()
        {
            throw State.NotKept("GetParentID");
        }

        public object get_HybridParts(object p1, int p2)
        {
            throw State.NotKept("get_HybridParts");
        }

        public System.DateTime ExpirationDate
        {
            get { return State.Get<System.DateTime>("ExpirationDate"); }
            set { State.Set("ExpirationDate", value); }
        }

        public bool RemoveLocalCopy
        {
            get { return State.Get<bool>("RemoveLocalCopy"); }
            set { State.Set("RemoveLocalCopy", value); }
        }

        public System.DateTime RestrictedAccessDate
        {
            get { return State.Get<System.DateTime>("RestrictedAccessDate"); }
            set { State.Set("RestrictedAccessDate", value); }
        }

        public string RetentionModifiedBy
        {
            get { return State.Get<string>("RetentionModifiedBy"); }
        }

        public System.DateTime RetentionModified
        {
            get { return State.Get<System.DateTime>("RetentionModified"); }
        }

        public void AssignManagers(ref object managers, string comment)
        {
            throw State.NotKept("AssignManagers");
        }

        public void AssignToDoPersons(ref object todoUsers, string comment)
        {
            throw State.NotKept("AssignToDoPersons");
        }

        public void CreateNewRevision(string comment)
        {
            throw State.NotKept("CreateNewRevision");
        }

        public void ExecuteTransition(AMWorkflowTransition p1, string comment, ref object todoUsers, ref object managers)
        {
            throw State.NotKept("ExecuteTransition");
        }

        public object Managers
        {
            get { return State.Get<object>("Managers"); }
        }

        public void Migrate(AMWorkflowDef p1, AMWorkflowState p2, string comment)
        {
            throw State.NotKept("Migrate");
        }

        public void RerouteToState(AMWorkflowState p1, string comment, ref object todoUsers)
        {
            throw State.NotKept("RerouteToState");
        }

        public void RevokeWorkflow(string comment)
        {
            throw State.NotKept("RevokeWorkflow");
        }

        public object ToDoPersons
        {
            get { return State.Get<object>("ToDoPersons"); }
        }

        public object WorkflowDef
        {
            get { return State.Get<object>("WorkflowDef"); }
        }

        public object WorkflowState
        {
            get { return State.Get<object>("WorkflowState"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_AvailableTransitions(AMWorkflowDef workflowDef)
        {
            throw State.NotKept("get_AvailableTransitions");
        }

        public int get_ExpectedTransitionResult(AMWorkflowTransition p1)
        {
            throw State.NotKept("get_ExpectedTransitionResult");
        }
    }
}
