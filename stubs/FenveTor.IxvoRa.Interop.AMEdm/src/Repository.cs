// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): repository.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMDocumentRepositoryClass.</summary>
    public partial interface AMDocumentRepository : IAMDocumentRepository29
    {
    }

    public partial interface IAMDocumentRepository
    {
        void CloseRepository(bool commit);
        object AMServer { get; }
        string Name { get; }
        bool IsOpen { get; }
    }

    public partial interface IAMDocumentRepository2 : IAMDocumentRepository
    {
        void OpenRepositoryEx(string dataStoreName, string vaultName, ref object moment, ref object nullObject, bool p5, object p6, FenveTor.IxvoRa.Interop.AMOm.TRANSACTIONMODE transactionMode, object p8);
    }

    public partial interface IAMDocumentRepository14 : IAMDocumentRepository2
    {
        object Clone();
        IAMMultiContextQueryResult ExecuteMultiContextQuery(IAMSearchQuery theSearchQuery, object p2, int p3);
        IAMMultiContextQueryResult ExecuteMultiContextQuery2(IAMSearchQuery theSearchQuery, string waNameFilter, int p3, bool includeAllWorkLists, object p5, int p6);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteQuery(IAMSearchQuery searchQuery, object propertyDefs, int sortOn, object scope);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteReport(ref object objectIDObj, ref object scope, bool recursive);
        object GetAnyWorkPackage(string objectID);
        object GetBaseline(string objectID);
        void GetDBDriverVersionInfo(out string fileNameTemp, out string versionTemp, out string descriptionTemp);
        object GetDistinctValues(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, int maxValues);
        string GetDocumentIDWithGlobalID(string globalID);
        IAMFSObject GetFSObject(string objectID);
        string GetFSObjectIDWithVersionID(string versionID);
        string GetFullUserName(string userName, bool longFormat);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableView GetNavigationItems(AMNavigationView p1, ref object objNavigationPath, object p3, int p4);
        object GetSelection(string objectID);
        object GetSubWorkPackage(string objectID);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableView GetUserPrivileges(string userName, ref object enclosureIDObj, int p3);
        object GetWorkList(string objectID);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetWorklistFromMainArea();
        bool HasPrivilege(string userName, ref object enclosureIDObj, ref object privilegeIDObj, ref object privilegeNameObj, ref object privilegeNameListObj, int p6);
        string IDToPath(string objectID);
        object ImportDocument(IAMFolder p1, AMDocumentType p2, DWF_STATES p3, AMDocumentTemplate p4);
        void Invalidate();
        object LoadPropertyValues(object underlyingObject, ref object propertyDefsObj, ref int errorIndex);
        object LoadPropertyValuesEx(object underlyingObject, ref object propIDsOrNames, int p3);
        object MakeSelection(FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection p1);
        object NewBaseline();
        AMDocument NewDocument(IAMFolder p1, AMDocumentType p2, AMDocumentTemplate p3);
        IAMFolder NewFolder(IAMFolder p1);
        object NewSearchQuery();
        object NewSelection();
        object NewSubWorkPackage(AMWorkPackageTemplate p1);
        string PathToID(string objectPath);
        void PurgeDocumentWithID(string objectID);
        void Refresh();
        void RemoveSubWorkPackage(AMWorkPackage p1);
        void ResetSequence(string name, int newNumber);
        void SavePropertyValues(object underlyingObject, ref object propertySetIDobj, ref object propValues);
        void SavePropertyValuesEx(object underlyingObject, ref object propDefs, int p3, ref object propValues);
        bool get_IsUniqueValue(ref object propNameObj, ref object p2, IAMDocument10 p3);
        int get_NextSequenceNumber(string name);
        string get_Path(bool amfsPath);
        int get_SequenceNumber(string name);
        string AMFSSharePath { get; }
        object AMLicense { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Baselines { get; }
        string ContextPath { get; }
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
        System.DateTime MomentDate { get; }
        object Moment { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS OtherWLAccessRights { get; }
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
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableFolderTypes(IAMFolder p1, out bool allowNoType);
    }

    public partial interface IAMDocumentRepository16 : IAMDocumentRepository15
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableProjects(IAMFolder p1);
        object NewProjectFolder(IAMFolder p1, ICProjectDefinition p2, string name);
    }

    public partial interface IAMDocumentRepository17 : IAMDocumentRepository16
    {
        void RemoveAndPurgeSelection(ref object id);
    }

    public partial interface IAMDocumentRepository18 : IAMDocumentRepository17
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteFolderQuery(IAMFolderSearchQuery searchQuery, object propertyDefs, int sortOn, object scope);
        object NewFolderSearchQuery();
    }

    public partial interface IAMDocumentRepository19 : IAMDocumentRepository18
    {
        bool DetectChangedDocuments { get; set; }
    }

    public partial interface IAMDocumentRepository20 : IAMDocumentRepository19
    {
        bool APWFEnabled { get; set; }
        object AuditTrail { get; }
        bool CheckCredentials { get; set; }
        bool DisableWorkAreas { get; set; }
        bool UseESignOnTransitions { get; set; }
    }

    public partial interface IAMDocumentRepository21 : IAMDocumentRepository20
    {
        bool get_IsUniqueValueForFolders(ref object propNameObj, ref object p2, IAMFolder4 p3);
    }

    public partial interface IAMDocumentRepository22 : IAMDocumentRepository21
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteFolderQuery2(IAMFolderSearchQuery searchQuery, ref object propertyDefsObj, int flags, int sortOn, object scope);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteQuery2(IAMSearchQuery searchQuery, ref object propDefs, int flags, int sortOn, object scope);
        FenveTor.IxvoRa.Interop.AMOm.IAMObjectQuery GetDeletedObjects(double fromDate, double toDate);
        bool IsFQDNSSupported();
    }

    public partial interface IAMDocumentRepository27 : IAMDocumentRepository22
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteSimpleFolderQuery(IAMFolderSearchQuery searchQuery, ref object attribNames, int sortOn, object scope);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteSimpleQuery(IAMSearchQuery theSearchQuery, ref object attribNames, int sortOn, object scope);
        string AssociatedExplorerRepositoryName { get; }
    }

    public partial interface IAMDocumentRepository29 : IAMDocumentRepository27
    {
        object GetDistinctValues2(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, bool useEffectivity, int p3);
    }
}
