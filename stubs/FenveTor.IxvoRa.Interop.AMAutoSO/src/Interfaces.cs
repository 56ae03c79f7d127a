// Stand-in for the vault's scripting-object COM type library AMAutoSO (interop assembly FenveTor.IxvoRa.Interop.AMAutoSO): interfaces.
namespace FenveTor.IxvoRa.Interop.AMAutoSO
{
    public partial interface IASBatchOperation
    {
    }

    public partial interface IASBatchOperation2 : IASBatchOperation
    {
        void Abort(string p1);
        void AddDocumentToBatch(string p1);
        void FailCurrent(string p1);
        void PrintDetails(string p1);
        object get_Argument(string p1);
        void set_Argument(string p1, ref object p2);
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
        void GenerateTransmittalSheet(string p1);
        object get_Property(string p1);
        void set_Property(string p1, ref object p2);
        bool SkipCurrentDocContent { get; set; }
        object MailMessage { get; }
        string Path { get; set; }
        string TemplateName { get; set; }
        object Transmittal { get; }
    }

    public partial interface IASClient
    {
        void Goto(string p1);
        void GotoView(string p1);
        void GotoWA(string p1);
        void OpenInApplication(string p1);
        void Refresh(int p1);
        object get_Argument(string p1);
        bool get_Confirmation(int p1);
        void set_Argument(string p1, ref object p2);
        void set_Confirmation(int p1, bool p2);
        object ClientID { get; }
        string ClientProductCode { get; }
        string CurrentView { get; }
        string Type { get; }
        object Viewer { get; }
    }

    public partial interface IASClient2 : IASClient
    {
        object NewMailMessage();
        string CurrentScope { get; set; }
        object ImportDetails { get; }
        object ImportType { get; }
    }

    public partial interface IASCollection : System.Collections.IEnumerable
    {
        void Remove(ref object p1);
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
        object CallRemote(string p1, string p2, string p3, string p4, string p5, ref object p6, int p7);
        void ChangeDocumentType(ref object p1);
        void ChangeManager(string p1);
        void ChangeTodoPerson(string p1, string p2);
        void ChangeWorkflowState(int p1, string p2, string p3);
        void ClearRedlines();
        void ConfirmMerged();
        void ConfirmSuperseded();
        void ExecTransition(ref object p1, ref object p2, ref object p3);
        object GetExpectedTransitionResult(object p1);
        void LockLWS();
        void LockMasterDocument();
        void Log(string p1);
        void Migrate(string p1, ref object p2, ref object p3);
        void MoveTo(IASFolder p1, int p2);
        void ReassignManagers(ref object p1, ref object p2);
        void ReassignToDoPersons(ref object p1, ref object p2);
        void ReleaseChange(string p1);
        void Reroute(ref object p1, ref object p2, ref object p3);
        void ResetPropertyValues();
        void RevokeChange();
        void RevokeWorkflow();
        void StartChange(string p1);
        void StartWorkFlow(string p1, ref object p2, ref object p3, ref object p4, ref object p5);
        void UnlockLWS();
        void UnlockMasterDocument();
        bool get_CanEditProperty(string p1);
        bool get_IsUniqueValue(string p1, ref object p2);
        object get_Property(string p1);
        void set_Property(string p1, ref object p2);
        object Briefcase { get; }
        object CWFManagers { get; }
        object CWFState { get; }
        object CWFTodoPersons { get; }
        System.DateTime Created { get; }
        object CreatedBy { get; }
        object DocumentType { get; }
        string FileName { get; set; }
        string FileType { get; }
        string GlobalID { get; }
        bool HasIncomingReferences { get; }
        bool HasOutgoingReferences { get; }
        bool HasRedlines { get; }
        string ID { get; }
        object ImportType { get; }
        bool IsInCurrentWA { get; }
        bool IsUnderRevision { get; }
        object MasterDocument { get; }
        System.DateTime Modified { get; }
        object ModifiedBy { get; }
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
        object WorkFlowState { get; }
        object WorkFlowTodoPerson { get; }
    }

    public partial interface IASExportPackage
    {
    }

    public partial interface IASFolder
    {
        object get_Sequence(string p1);
        System.DateTime Created { get; }
        object CreatedBy { get; }
        string Name { get; set; }
        object ParentFolder { get; }
        string Path { get; }
    }

    public partial interface IASFolder2 : IASFolder
    {
        void ApplyPropertyValues();
        void ChangeFolderType(string p1);
        object NewFolder(string p1, string p2, int p3);
        void ResetPropertyValues();
        object get_Property(string p1);
        void set_Property(string p1, ref object p2);
        string TypeDisplayName { get; }
        string TypeName { get; }
    }

    public partial interface IASFolder3 : IASFolder2
    {
        object GetSubFolder(string p1, string p2, int p3);
        void MoveTo(IASFolder p1, int p2);
        bool IsProject { get; }
        string ID { get; }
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
        IASMailAttachment Add(string p1, string p2);
        IASMailAttachment get_Attachment(ref object p1);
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
        IASMailRecipient Add(string p1, int p2, string p3);
        IASMailRecipient get_Recipient(ref object p1);
    }

    public partial interface IASQuery
    {
        object GetValues(ref object p1, ref object p2, ref object p3, ref object p4, ref object p5, ref object p6);
        object GetValuesEx(string p1, string p2, string p3, string p4, string p5, ref object p6, ref object p7);
        string Name { get; }
        object DBConnection { get; }
        string DisplayName { get; }
        object Type { get; }
    }

    public partial interface IASSequence
    {
        int SetTo(int p1);
        int get_Next(int p1);
        int Value { get; }
    }

    public partial interface IASTable : IASQuery
    {
        void AddValues(ref object p1, ref object p2);
        void Clean();
        void DeleteValues(ref object p1, ref object p2);
        void DeleteValuesEx(string p1, ref object p2);
        void UpdateValues(ref object p1, ref object p2, ref object p3, ref object p4);
        void UpdateValuesEx(string p1, ref object p2, ref object p3, ref object p4);
        object ColumnsInfo { get; }
    }

    public partial interface IASUser
    {
        bool get_HasPrivilege(int p1, object p2);
        bool get_HasRole(string p1, object p2);
        object AllEMails { get; }
        string EmailAddress { get; set; }
        string FullName { get; }
        string Initials { get; set; }
        string Name { get; }
    }

    public partial interface IASVault
    {
        object CallRemote(string p1, string p2, string p3, string p4, string p5, ref object p6, int p7);
        string ComposeURL(object p1, int p2);
        object ExecSQL(string p1, string p2, ref object p3);
        object GetGroups(int p1, string p2);
        IASWorkArea GetSubWorkArea(string p1);
        object GetUsers(int p1, string p2);
        object get_Argument(string p1);
        object get_Query(string p1);
        object get_Sequence(string p1);
        object get_Table(string p1);
        object get_User(string p1);
        void set_Argument(string p1, ref object p2);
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
        bool CanExecuteTransition(string p1);
        void ExecuteTransition(string p1);
        object GetSubWorkArea(string p1);
        object get_Sequence(string p1);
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
        object StateFlags { get; }
        string TemplateName { get; }
        bool WorkIsolationMode { get; }
    }
}
