// Stand-in for the vault's scripting-object COM type library AMAutoSO (interop assembly FenveTor.IxvoRa.Interop.AMAutoSO): interfaces.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMAutoSO
{
    public partial interface IASBatchOperation
    {
    }

    public partial interface IASBatchOperation2 : IASBatchOperation
    {
        void Abort(string message);
        void AddDocumentToBatch(string objectID);
        void FailCurrent(string message);
        void PrintDetails(string message);
        object get_Argument(string name);
        void set_Argument(string name, ref object p2);
        int BatchIndex { get; }
        int BatchSize { get; }
        int CountFailed { get; }
        int CountSucceeded { get; }
        bool IsFirstInBatch { get; }
        bool IsLastInBatch { get; }
    }

    public partial interface IASBriefCase
    {
        string Archive();
        void GenerateTransmittalSheet(string templateName);
        object get_Property(string name);
        void set_Property(string name, ref object p2);
        object MailMessage { get; }
        string Path { get; set; }
        bool SkipCurrentDocContent { get; set; }
        string TemplateName { get; set; }
        object Transmittal { get; }
    }

    public partial interface IASClient
    {
        void Goto(string objectID);
        void GotoView(string name);
        void GotoWA(string objectID);
        void OpenInApplication(string objectID);
        void Refresh(int p1);
        object get_Argument(string name);
        bool get_Confirmation(int p1);
        void set_Argument(string name, ref object p2);
        void set_Confirmation(int p1, bool p2);
        int ClientID { get; }
        string ClientProductCode { get; }
        string CurrentView { get; }
        string Type { get; }
        object Viewer { get; }
    }

    public partial interface IASClient2 : IASClient
    {
        object NewMailMessage();
        string CurrentScope { get; set; }
        int ImportDetails { get; }
        int ImportType { get; }
    }

    public partial interface IASCollection : System.Collections.IEnumerable
    {
        void Remove(ref object indexObject);
        void RemoveAll();
        int Count { get; }
    }

    public partial interface IASDocument
    {
    }

    public partial interface IASDocument4 : IASDocument
    {
        void ApplyPropertyValues();
        void CalculateFileType();
        object CallRemote(string url, string username, string password, string remoteVault, string expression, ref object argument, int p7);
        void ChangeDocumentType(ref object nameObject);
        void ChangeManager(string managerUserName);
        void ChangeTodoPerson(string todoUserName, string comment);
        void ChangeWorkflowState(int p1, string comment, string todoUserName);
        void ClearRedlines();
        void ConfirmMerged();
        void ConfirmSuperseded();
        void ExecTransition(ref object nameObject, ref object commentArg, ref object todoObject);
        int GetExpectedTransitionResult(object theWorkflowTransition);
        void LockLWS();
        void LockMasterDocument();
        void Log(string message);
        void Migrate(string workflowName, ref object stateArg, ref object commentArg);
        void MoveTo(IASFolder p1, int p2);
        void ReassignManagers(ref object namesObject, ref object commentArg);
        void ReassignToDoPersons(ref object namesObject, ref object commentArg);
        void ReleaseChange(string p1);
        void Reroute(ref object nameObject, ref object commentArg, ref object todoObject);
        void ResetPropertyValues();
        void RevokeChange();
        void RevokeWorkflow();
        void StartChange(string p1);
        void StartWorkFlow(string workflowName, ref object transitionObject, ref object commentArg, ref object todoObject, ref object managerObject);
        void UnlockLWS();
        void UnlockMasterDocument();
        bool get_CanEditProperty(string name);
        bool get_IsUniqueValue(string propertyDefFullName, ref object p2);
        object get_Property(string name);
        void set_Property(string name, ref object p2);
        object Briefcase { get; }
        object CWFManagers { get; }
        object CWFState { get; }
        object CWFTodoPersons { get; }
        object CreatedBy { get; }
        System.DateTime Created { get; }
        object DocumentType { get; }
        string FileName { get; set; }
        string FileType { get; }
        string GlobalID { get; }
        bool HasIncomingReferences { get; }
        bool HasOutgoingReferences { get; }
        bool HasRedlines { get; }
        string ID { get; }
        int ImportType { get; }
        bool IsInCurrentWA { get; }
        bool IsUnderRevision { get; }
        object MasterDocument { get; }
        object ModifiedBy { get; }
        System.DateTime Modified { get; }
        object ParentFolder { get; }
        object ParentProject { get; }
        string Path { get; }
        string Revision { get; set; }
        string ShareID { get; }
        int Size { get; }
        string StatusText { get; set; }
        object UnderRevisionBy { get; }
        string VersionID { get; }
        string WorkFlowAction { get; }
        object WorkFlowManager { get; }
        int WorkFlowState { get; }
        object WorkFlowTodoPerson { get; }
    }

    public partial interface IASExportPackage
    {
    }

    public partial interface IASFolder
    {
        object get_Sequence(string name);
        object CreatedBy { get; }
        System.DateTime Created { get; }
        string Name { get; set; }
        object ParentFolder { get; }
        string Path { get; }
    }

    public partial interface IASFolder2 : IASFolder
    {
        void ApplyPropertyValues();
        void ChangeFolderType(string name);
        object NewFolder(string name, string typeName, int p3);
        void ResetPropertyValues();
        object get_Property(string name);
        void set_Property(string name, ref object p2);
        string TypeDisplayName { get; }
        string TypeName { get; }
    }

    public partial interface IASFolder3 : IASFolder2
    {
        object GetSubFolder(string name, string typeName, int p3);
        void MoveTo(IASFolder p1, int p2);
        string ID { get; }
        bool IsProject { get; }
        object ParentProject { get; }
        string ShareID { get; }
    }

    public partial interface IASFolder4 : IASFolder3
    {
    }

    public partial interface IASImportPackage
    {
    }

    public partial interface IASImportProfile
    {
    }

    public partial interface IASMailAttachment : IASMailItem
    {
        string FilePath { get; set; }
    }

    public partial interface IASMailAttachments : IASCollection
    {
        IASMailAttachment Add(string filePath, string name);
        IASMailAttachment get_Attachment(ref object safeIndex);
    }

    public partial interface IASMailItem
    {
        string Name { get; set; }
    }

    public partial interface IASMailMessage
    {
        void Clean();
        void Send(int p1);
        IASMailAttachments Attachments { get; }
        string NoteText { get; set; }
        object Originator { get; }
        IASMailRecipients Recipients { get; }
        string Subject { get; set; }
    }

    public partial interface IASMailRecipient : IASMailItem
    {
        string Address { get; set; }
        int Type { get; set; }
    }

    public partial interface IASMailRecipients : IASCollection
    {
        IASMailRecipient Add(string address, int p2, string name);
        IASMailRecipient get_Recipient(ref object safeIndex);
    }

    public partial interface IASQuery
    {
        object GetValues(ref object safeMatchColumns, ref object safeMatchValues, ref object safeOutColumns, ref object safeDistinct, ref object safeOrderByColumns, ref object safeFieldsInfo);
        object GetValuesEx(string selectList, string whereFilter, string groupBy, string having, string orderBy, ref object safeParameters, ref object safeFieldsInfo);
        object DBConnection { get; }
        string DisplayName { get; }
        string Name { get; }
        int Type { get; }
    }

    public partial interface IASSequence
    {
        int SetTo(int number);
        int get_Next(int startAt);
        int Value { get; }
    }

    public partial interface IASTable : IASQuery
    {
        void AddValues(ref object safeColumns, ref object safeValues);
        void Clean();
        void DeleteValues(ref object safeMatchColumns, ref object safeMatchValues);
        void DeleteValuesEx(string whereFilter, ref object safeParameters);
        void UpdateValues(ref object safeMatchColumns, ref object safeMatchValues, ref object safeSetColumns, ref object safeSetValues);
        void UpdateValuesEx(string whereFilter, ref object safeParameters, ref object setColumns, ref object setValues);
        object ColumnsInfo { get; }
    }

    public partial interface IASUser
    {
        bool get_HasPrivilege(string privilegeName, object p2);
        bool get_HasRole(string name, object p2);
        object AllEMails { get; }
        string EmailAddress { get; set; }
        string FullName { get; }
        string Initials { get; set; }
        string Name { get; }
    }

    public partial interface IASVault
    {
        object CallRemote(string url, string username, string password, string remoteVault, string expression, ref object safeArgs, int p7);
        string ComposeURL(object underlyingObject, int p2);
        object ExecSQL(string connectionString, string query, ref object safeParameters);
        object GetGroups(int p1, string userName);
        IASWorkArea GetSubWorkArea(string name);
        object GetUsers(int p1, string groupName);
        object get_Argument(string name);
        object get_Query(string name);
        object get_Sequence(string name);
        object get_Table(string name);
        object get_User(string name);
        void set_Argument(string name, ref object p2);
        IASWorkArea CurrentWorkArea { get; }
        object Moment { get; }
        string Name { get; }
        string RootURL { get; }
        string ServerName { get; }
        string ServerProductCode { get; }
        System.DateTime ServerTimeGMT { get; }
        object Task { get; }
        string WebAccessLocationID { get; }
        bool WorkIsolationMode { get; }
    }

    public partial interface IASVault2 : IASVault
    {
        object RootFolder { get; }
    }

    public partial interface IASWorkArea
    {
        bool CanExecuteTransition(string name);
        void ExecuteTransition(string name);
        object GetSubWorkArea(string name);
        object get_Sequence(string name);
        System.DateTime Created { get; }
        string CurrentState { get; }
        int Depth { get; }
        string DisplayName { get; set; }
        string ID { get; }
        string InternalName { get; }
        bool MaintainsHistory { get; }
        object ParentWorkArea { get; }
        string Path { get; }
        bool RetainsHistory { get; }
        int StateFlags { get; }
        string TemplateName { get; }
        bool WorkIsolationMode { get; }
    }
}
