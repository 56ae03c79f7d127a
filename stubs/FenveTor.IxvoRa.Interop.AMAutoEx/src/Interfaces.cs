// Stand-in for the vault's COM type library AMAutoEx (interop assembly FenveTor.IxvoRa.Interop.AMAutoEx): interfaces.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMAutoEx
{
    public partial interface IAEDbPool
    {
        void AlterTable(string Name, ref object DeleteColumns, ref object AppendColumnsInfo);
        void BackupDefaultDB(string ToFile);
        void CreateTable(string Name, ref object ColumnsInfo);
        void DeleteDefaultDB();
        object ExecProc(string Connection, string Procedure, ref object ArgNames, ref object ArgValues, ref object FieldsInfo);
        object ExecSQL(string Connection, string Query, ref object Parameters, ref object FieldsInfo);
        object GetColumnsInfo(string Connection, string Table);
        object GetParamsInfo(string Connection, string Procedure);
        void RenameTable(string Name, string NewName);
        void RestoreDefaultDB(string FromFile);
        object get_DBConnection(string ConnectionString);
        string DefaultDB { get; set; }
    }

    /// <summary>Coclass interface of AEDbPoolClass.</summary>
    public partial interface AEDbPool : IAEDbPool
    {
    }

    public partial interface IAELookupListDesigner
    {
        void AlterColumns(ref object safeDeleteColumnNames, ref object safeAppendColumnsInfo);
    }

    public partial interface IAEMetaData2
    {
        object EvaluateExp(string itemScript, int p2);
    }

    public partial interface IAEMetaData5 : IAEMetaData2
    {
        object GetWFDef(string name, bool p2);
    }

    public partial interface IAEMetaData6 : IAEMetaData5
    {
    }

    public partial interface IAEMetaData8 : IAEMetaData6
    {
    }

    public partial interface IAEMetaData9 : IAEMetaData8
    {
        IAENotification GetNotification(string key, bool p2);
    }

    public partial interface IAENotification
    {
        IAENotificationProfile GetProfile(AE_EMN_PROFILE prf);
        int BehaviorFlags { get; }
        int EnableProfiles { get; }
    }

    public partial interface IAENotificationProfile
    {
        int IncludeLinks { get; }
        string Message { get; }
        string Subject { get; }
        AE_EMN_FORMAT Format { get; }
    }

    public partial interface IAENotificationProfile2 : IAENotificationProfile
    {
        string ItemScript { get; }
    }

    public partial interface IAEProperty
    {
        object Name { get; }
        string Source { get; }
    }

    public partial interface IAEWFDefDesigner
    {
        IAEWFState GetWFState(string name, bool p2);
        object GetWFTransition(string name, bool p2);
    }

    public partial interface IAEWFDefDesigner2 : IAEWFDefDesigner
    {
    }

    public partial interface IAEWFTransition4
    {
        bool EnableESignature { get; }
        object ToDoPersonsOptions { get; }
        IAEWizardPages WizardPages { get; }
    }

    public partial interface IAEWFTransitionDesigner7
    {
    }

    /// <summary>Coclass interface of IAExtensionDesigner6Class.</summary>
    public partial interface IAExtensionDesigner6
    {
    }
}
