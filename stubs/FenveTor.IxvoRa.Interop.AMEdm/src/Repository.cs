// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): repository.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMDocumentRepositoryClass.</summary>
    public partial interface AMDocumentRepository : IAMDocumentRepository29
    {
    }

    public partial interface IAMDocumentRepository
    {
        void CloseRepository(bool p1);
        object AMServer { get; }
        bool IsOpen { get; }
        string Name { get; }
    }

    public partial interface IAMDocumentRepository2 : IAMDocumentRepository
    {
        void OpenRepositoryEx(string p1, string p2, ref object p3, ref object p4, bool p5, object p6, FenveTor.IxvoRa.Interop.AMOm.TRANSACTIONMODE p7, object p8);
    }

    public partial interface IAMDocumentRepository14 : IAMDocumentRepository2
    {
        IAMMultiContextQueryResult ExecuteMultiContextQuery(IAMSearchQuery p1, object p2, int p3);
        IAMMultiContextQueryResult ExecuteMultiContextQuery2(IAMSearchQuery p1, string p2, int p3, bool p4, object p5, int p6);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteQuery(IAMSearchQuery p1, object p2, int p3, object p4);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteReport(ref object p1, ref object p2, bool p3);
        object GetAnyWorkPackage(string p1);
        object GetBaseline(string p1);
        void GetDBDriverVersionInfo(out string p1, out string p2, out string p3);
        object GetDistinctValues(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, int p2);
        string GetDocumentIDWithGlobalID(string p1);
        IAMFSObject GetFSObject(string p1);
        string GetFSObjectIDWithVersionID(string p1);
        string GetFullUserName(string p1, bool p2);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableView GetNavigationItems(AMNavigationView p1, ref object p2, object p3, int p4);
        object GetSelection(string p1);
        object GetSubWorkPackage(string p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableView GetUserPrivileges(string p1, ref object p2, int p3);
        object GetWorkList(string p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetWorklistFromMainArea();
        bool HasPrivilege(string p1, ref object p2, ref object p3, ref object p4, ref object p5, int p6);
        string IDToPath(string p1);
        object ImportDocument(IAMFolder p1, AMDocumentType p2, DWF_STATES p3, AMDocumentTemplate p4);
        void Invalidate();
        object LoadPropertyValues(object p1, ref object p2, ref int p3);
        object LoadPropertyValuesEx(object p1, ref object p2, int p3);
        object MakeSelection(FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection p1);
        object NewBaseline();
        AMDocument NewDocument(IAMFolder p1, AMDocumentType p2, AMDocumentTemplate p3);
        IAMFolder NewFolder(IAMFolder p1);
        object NewSearchQuery();
        object NewSelection();
        object NewSubWorkPackage(AMWorkPackageTemplate p1);
        string PathToID(string p1);
        void PurgeDocumentWithID(string p1);
        void Refresh();
        void RemoveSubWorkPackage(AMWorkPackage p1);
        void ResetSequence(string p1, int p2);
        void SavePropertyValues(object p1, ref object p2, ref object p3);
        void SavePropertyValuesEx(object p1, ref object p2, int p3, ref object p4);
        bool get_IsUniqueValue(ref object p1, ref object p2, IAMDocument10 p3);
        int get_NextSequenceNumber(string p1);
        string get_Path(bool p1);
        int get_SequenceNumber(string p1);
        object AMLicense { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Baselines { get; }
        string ContextPath { get; }
        string AMFSSharePath { get; }
        System.DateTime CreationDate { get; }
        AMWorkList CurrentWorkList { get; }
        AMWorkPackage CurrentWorkPackage { get; }
        string DisplayName { get; set; }
        int DocumentCount { get; }
        string EDMServerVersion { get; }
        object Environment { get; }
        bool IsRevoked { get; }
        bool IsUserMode { get; }
        bool IsWorkIsolationMode { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection MainWorkPackages { get; }
        object Moment { get; }
        System.DateTime MomentDate { get; }
        object OtherWLAccessRights { get; }
        string PatchCode { get; }
        bool RequireChangeThroughSubWP { get; set; }
        object Root { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Selections { get; }
        System.DateTime ServerTime { get; }
        string SessionIdentification { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection SubWorkPackages { get; }
        bool UseObjectContext { get; set; }
        string User { get; }
        bool UsesExternalEnvironment { get; }
        string WebAccessLocationID { get; set; }
        string WebAccessLocationName { get; set; }
        string WebAccessVirtualDirectory { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection WorkLists { get; }
    }

    public partial interface IAMDocumentRepository15 : IAMDocumentRepository14
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableFolderTypes(IAMFolder p1, out bool p2);
    }

    public partial interface IAMDocumentRepository16 : IAMDocumentRepository15
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableProjects(IAMFolder p1);
        object NewProjectFolder(IAMFolder p1, ICProjectDefinition p2, string p3);
    }

    public partial interface IAMDocumentRepository17 : IAMDocumentRepository16
    {
        void RemoveAndPurgeSelection(ref object p1);
    }

    public partial interface IAMDocumentRepository18 : IAMDocumentRepository17
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteFolderQuery(IAMFolderSearchQuery p1, object p2, int p3, object p4);
        object NewFolderSearchQuery();
    }

    public partial interface IAMDocumentRepository19 : IAMDocumentRepository18
    {
        bool DetectChangedDocuments { get; set; }
    }

    public partial interface IAMDocumentRepository20 : IAMDocumentRepository19
    {
        object AuditTrail { get; }
        bool DisableWorkAreas { get; set; }
        bool APWFEnabled { get; set; }
        bool CheckCredentials { get; set; }
        bool UseESignOnTransitions { get; set; }
    }

    public partial interface IAMDocumentRepository21 : IAMDocumentRepository20
    {
        bool get_IsUniqueValueForFolders(ref object p1, ref object p2, IAMFolder4 p3);
    }

    public partial interface IAMDocumentRepository22 : IAMDocumentRepository21
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteFolderQuery2(IAMFolderSearchQuery p1, ref object p2, int p3, int p4, object p5);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteQuery2(IAMSearchQuery p1, ref object p2, int p3, int p4, object p5);
        FenveTor.IxvoRa.Interop.AMOm.IAMObjectQuery GetDeletedObjects(double p1, double p2);
        bool IsFQDNSSupported();
    }

    public partial interface IAMDocumentRepository27 : IAMDocumentRepository22
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteSimpleFolderQuery(IAMFolderSearchQuery p1, ref object p2, int p3, object p4);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteSimpleQuery(IAMSearchQuery p1, ref object p2, int p3, object p4);
        string AssociatedExplorerRepositoryName { get; }
    }

    public partial interface IAMDocumentRepository29 : IAMDocumentRepository27
    {
        object GetDistinctValues2(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, bool p2, int p3);
    }
}
