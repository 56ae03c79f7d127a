// Stand-in for the vault's enterprise-services COM type library BCEnterpriseServicesPS (interop assembly FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS): interfaces.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS
{
    public partial interface IBCAnalyticsEvent
    {
        string get_Property(string Name);
        void set_Property(string Name, string Value);
    }

    public partial interface IBCAnalyticsService
    {
        string ComputeHash(string value);
        IBCAnalyticsEvent CreateNewEvent(string eventName);
        void SetUserAccount(string accountName);
        void TrackChangeNavigationView(string viewName);
        void TrackChangeScope(string scopeName);
        void TrackEvent(IBCAnalyticsEvent e);
        void TrackUserLogoff();
        void TrackUserLogon();
        bool OptInConfirmed { get; }
        string UserAccount { get; }
        BCAS_APP_TYPE Application { get; set; }
    }

    public partial interface IBCAuditTrailer
    {
        void AddRecord(string action, ref object actionArg1, ref object actionArg2, ref object actionArg3, ref object id, ref object name, ref object path, ref object revision);
        void Commit();
        void Init(string ConnectionString, string Table, string Vault, string LoginName, ref object Context, ref object UserFullName);
        void Revoke();
        void WriteRecord(string Action, ref object ActionArg1, ref object ActionArg2, ref object ActionArg3, ref object ObjectID, ref object ObjectName, ref object ObjectPath, ref object ObjectRevision);
    }

    public partial interface IBCAuditTrailer2 : IBCAuditTrailer
    {
        void ReadyToCommit();
    }

    public partial interface IBCNotificationsManager
    {
        void AddNotification(string NoteName, object ObjectID, object GroupID, object ToDoPersons, object Managers);
        void Commit();
        void Init(string ConnectionString, string Vault, string LoginName, ref object Context);
        void Revoke();
    }

    public partial interface IBCNotificationsManager2 : IBCNotificationsManager
    {
        void AddNotification(string NoteName, object ObjectID, object GroupID, object ToDoPersons, object Managers, object Subscribers);
        void AddNotification2(string NoteName, object ObjectID, object GroupID, object ToDoPersons, object Managers, object Subscribers);
    }

    public partial interface IBCPortalExportQueue
    {
        void AddToSend(string DocGlobalID, string Recipient, int IncludeContent, string Description);
        void SendToPortal();
        string ProjectID { get; set; }
    }

    public partial interface IBCPortalExportQueue2 : IBCPortalExportQueue
    {
        string ProjectNumber { get; set; }
    }

    public partial interface IBCPortalExportQueue3 : IBCPortalExportQueue2
    {
        void AddToSendEx(string DocGlobalID, string Recipient, int IncludeContent, string Description, int Options);
    }

    public partial interface IBCRenderingConfigurationService
    {
        bool EnableXOD { get; }
        object HotspotsStyles { get; }
        object LayerTranslationTables { get; }
    }

    public partial interface _IBCPortalDocumentService
    {
        string GenerateDocumentNumber(string DocumentTypeId, string ProjectIdOrNumber, object DocumentProperties);
        string GenerateDocumentNumberEx(string DocumentTypeId, string ProjectIdOrNumber, object DocumentProperties, int SequenceNumber);
        int GetCurrentSequenceNumber(string DocumentTypeId, string ProjectIdOrNumber, object DocumentProperties);
        object GetDocumentNumberTemplatePropertyNames(string DocumentTypeId);
        string GetDocumentTypeId(string DocumentTypeName);
        string GetElectronicSignature(string UserName, string UserLoginName, System.DateTime DateTime, string ApprovalReason);
        void LinkDocumentToAsset(string DocumentRevisionId, string AssetExternalId);
    }
}
