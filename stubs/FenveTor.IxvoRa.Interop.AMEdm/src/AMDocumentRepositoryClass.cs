// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the AMDocumentRepositoryClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class AMDocumentRepositoryClass : AMDocumentRepository
    {
        private readonly StandInState State = new StandInState("AMDocumentRepositoryClass");

        public object AMServer
        {
            get { return State.Get<object>("AMServer"); }
        }

        public void CloseRepository(bool p1)
        {
            throw State.NotKept("CloseRepository");
        }

        public bool IsOpen
        {
            get { return State.Get<bool>("IsOpen"); }
        }

        public string Name
        {
            get { return State.Get<string>("Name"); }
        }

        public void OpenRepositoryEx(string p1, string p2, ref object p3, ref object p4, bool p5, object p6, FenveTor.IxvoRa.Interop.AMOm.TRANSACTIONMODE p7, object p8)
        {
            throw State.NotKept("OpenRepositoryEx");
        }

        public IAMFSObject GetFSObject(string p1)
        {
            throw State.NotKept("GetFSObject");
        }

        public string IDToPath(string p1)
        {
            throw State.NotKept("IDToPath");
        }

        public object AMLicense
        {
            get { return State.Get<object>("AMLicense"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Baselines
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("Baselines"); }
        }

        public string ContextPath
        {
            get { return State.Get<string>("ContextPath"); }
        }

        public string AMFSSharePath
        {
            get { return State.Get<string>("AMFSSharePath"); }
        }

        public string get_Path(bool p1)
        {
            throw State.NotKept("get_Path");
        }

        public System.DateTime CreationDate
        {
            get { return State.Get<System.DateTime>("CreationDate"); }
        }

        public AMWorkList CurrentWorkList
        {
            get { return State.Get<AMWorkList>("CurrentWorkList"); }
        }

        public AMWorkPackage CurrentWorkPackage
        {
            get { return State.Get<AMWorkPackage>("CurrentWorkPackage"); }
        }

        public string DisplayName
        {
            get { return State.Get<string>("DisplayName"); }
            set { State.Set("DisplayName", value); }
        }

        public int DocumentCount
        {
            get { return State.Get<int>("DocumentCount"); }
        }

        public string EDMServerVersion
        {
            get { return State.Get<string>("EDMServerVersion"); }
        }

        public object Environment
        {
            get { return State.Get<object>("Environment"); }
        }

        public IAMMultiContextQueryResult ExecuteMultiContextQuery(IAMSearchQuery p1, object p2, int p3)
        {
            throw State.NotKept("ExecuteMultiContextQuery");
        }

        public IAMMultiContextQueryResult ExecuteMultiContextQuery2(IAMSearchQuery p1, string p2, int p3, bool p4, object p5, int p6)
        {
            throw State.NotKept("ExecuteMultiContextQuery2");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteQuery(IAMSearchQuery p1, object p2, int p3, object p4)
        {
            throw State.NotKept("ExecuteQuery");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteReport(ref object p1, ref object p2, bool p3)
        {
            throw State.NotKept("ExecuteReport");
        }

        public object GetAnyWorkPackage(string p1)
        {
            throw State.NotKept("GetAnyWorkPackage");
        }

        public object GetBaseline(string p1)
        {
            throw State.NotKept("GetBaseline");
        }

        public void GetDBDriverVersionInfo(out string p1, out string p2, out string p3)
        {
            throw State.NotKept("GetDBDriverVersionInfo");
        }

        public object GetDistinctValues(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, int p2)
        {
            throw State.NotKept("GetDistinctValues");
        }

        public string GetDocumentIDWithGlobalID(string p1)
        {
            throw State.NotKept("GetDocumentIDWithGlobalID");
        }

        public string GetFSObjectIDWithVersionID(string p1)
        {
            throw State.NotKept("GetFSObjectIDWithVersionID");
        }

        public string GetFullUserName(string p1, bool p2)
        {
            throw State.NotKept("GetFullUserName");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableView GetNavigationItems(AMNavigationView p1, ref object p2, object p3, int p4)
        {
            throw State.NotKept("GetNavigationItems");
        }

        public object GetSelection(string p1)
        {
            throw State.NotKept("GetSelection");
        }

        public object GetSubWorkPackage(string p1)
        {
            throw State.NotKept("GetSubWorkPackage");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableView GetUserPrivileges(string p1, ref object p2, int p3)
        {
            throw State.NotKept("GetUserPrivileges");
        }

        public bool HasPrivilege(string p1, ref object p2, ref object p3, ref object p4, ref object p5, int p6)
        {
            throw State.NotKept("HasPrivilege");
        }

        public object GetWorkList(string p1)
        {
            throw State.NotKept("GetWorkList");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetWorklistFromMainArea()
        {
            throw State.NotKept("GetWorklistFromMainArea");
        }

        public object ImportDocument(IAMFolder p1, AMDocumentType p2, DWF_STATES p3, AMDocumentTemplate p4)
        {
            throw State.NotKept("ImportDocument");
        }

        public void Invalidate()
        {
            throw State.NotKept("Invalidate");
        }

        public bool IsRevoked
        {
            get { return State.Get<bool>("IsRevoked"); }
        }

        public bool IsUserMode
        {
            get { return State.Get<bool>("IsUserMode"); }
        }

        public bool IsWorkIsolationMode
        {
            get { return State.Get<bool>("IsWorkIsolationMode"); }
        }

        public object LoadPropertyValues(object p1, ref object p2, ref int p3)
        {
            throw State.NotKept("LoadPropertyValues");
        }

        public object LoadPropertyValuesEx(object p1, ref object p2, int p3)
        {
            throw State.NotKept("LoadPropertyValuesEx");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection MainWorkPackages
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("MainWorkPackages"); }
        }

        public object MakeSelection(FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection p1)
        {
            throw State.NotKept("MakeSelection");
        }

        public object Moment
        {
            get { return State.Get<object>("Moment"); }
        }

        public System.DateTime MomentDate
        {
            get { return State.Get<System.DateTime>("MomentDate"); }
        }

        public object NewBaseline()
        {
            throw State.NotKept("NewBaseline");
        }

        public AMDocument NewDocument(IAMFolder p1, AMDocumentType p2, AMDocumentTemplate p3)
        {
            throw State.NotKept("NewDocument");
        }

        public IAMFolder NewFolder(IAMFolder p1)
        {
            throw State.NotKept("NewFolder");
        }

        public object NewSearchQuery()
        {
            throw State.NotKept("NewSearchQuery");
        }

        public object NewSelection()
        {
            throw State.NotKept("NewSelection");
        }

        public object NewSubWorkPackage(AMWorkPackageTemplate p1)
        {
            throw State.NotKept("NewSubWorkPackage");
        }

        public object OtherWLAccessRights
        {
            get { return State.Get<object>("OtherWLAccessRights"); }
        }

        public string PatchCode
        {
            get { return State.Get<string>("PatchCode"); }
        }

        public string PathToID(string p1)
        {
            throw State.NotKept("PathToID");
        }

        public void PurgeDocumentWithID(string p1)
        {
            throw State.NotKept("PurgeDocumentWithID");
        }

        public void Refresh()
        {
            throw State.NotKept("Refresh");
        }

        public void RemoveSubWorkPackage(AMWorkPackage p1)
        {
            throw State.NotKept("RemoveSubWorkPackage");
        }

        public bool RequireChangeThroughSubWP
        {
            get { return State.Get<bool>("RequireChangeThroughSubWP"); }
            set { State.Set("RequireChangeThroughSubWP", value); }
        }

        public void ResetSequence(string p1, int p2)
        {
            throw State.NotKept("ResetSequence");
        }

        public object Root
        {
            get { return State.Get<object>("Root"); }
        }

        public void SavePropertyValues(object p1, ref object p2, ref object p3)
        {
            throw State.NotKept("SavePropertyValues");
        }

        public void SavePropertyValuesEx(object p1, ref object p2, int p3, ref object p4)
        {
            throw State.NotKept("SavePropertyValuesEx");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Selections
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("Selections"); }
        }

        public System.DateTime ServerTime
        {
            get { return State.Get<System.DateTime>("ServerTime"); }
        }

        public string SessionIdentification
        {
            get { return State.Get<string>("SessionIdentification"); }
            set { State.Set("SessionIdentification", value); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection SubWorkPackages
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("SubWorkPackages"); }
        }

        public bool UseObjectContext
        {
            get { return State.Get<bool>("UseObjectContext"); }
            set { State.Set("UseObjectContext", value); }
        }

        public string User
        {
            get { return State.Get<string>("User"); }
        }

        public bool UsesExternalEnvironment
        {
            get { return State.Get<bool>("UsesExternalEnvironment"); }
        }

        public string WebAccessLocationID
        {
            get { return State.Get<string>("WebAccessLocationID"); }
            set { State.Set("WebAccessLocationID", value); }
        }

        public string WebAccessLocationName
        {
            get { return State.Get<string>("WebAccessLocationName"); }
            set { State.Set("WebAccessLocationName", value); }
        }

        public string WebAccessVirtualDirectory
        {
            get { return State.Get<string>("WebAccessVirtualDirectory"); }
            set { State.Set("WebAccessVirtualDirectory", value); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection WorkLists
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("WorkLists"); }
        }

        public bool get_IsUniqueValue(ref object p1, ref object p2, IAMDocument10 p3)
        {
            throw State.NotKept("get_IsUniqueValue");
        }

        public int get_NextSequenceNumber(string p1)
        {
            throw State.NotKept("get_NextSequenceNumber");
        }

        public int get_SequenceNumber(string p1)
        {
            throw State.NotKept("get_SequenceNumber");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableFolderTypes(IAMFolder p1, out bool p2)
        {
            throw State.NotKept("GetCreatableFolderTypes");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableProjects(IAMFolder p1)
        {
            throw State.NotKept("GetCreatableProjects");
        }

        public object NewProjectFolder(IAMFolder p1, ICProjectDefinition p2, string p3)
        {
            throw State.NotKept("NewProjectFolder");
        }

        public void RemoveAndPurgeSelection(ref object p1)
        {
            throw State.NotKept("RemoveAndPurgeSelection");
        }

        public object NewFolderSearchQuery()
        {
            throw State.NotKept("NewFolderSearchQuery");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteFolderQuery(IAMFolderSearchQuery p1, object p2, int p3, object p4)
        {
            throw State.NotKept("ExecuteFolderQuery");
        }

        public bool DetectChangedDocuments
        {
            get { return State.Get<bool>("DetectChangedDocuments"); }
            set { State.Set("DetectChangedDocuments", value); }
        }

        public object AuditTrail
        {
            get { return State.Get<object>("AuditTrail"); }
        }

        public bool DisableWorkAreas
        {
            get { return State.Get<bool>("DisableWorkAreas"); }
            set { State.Set("DisableWorkAreas", value); }
        }

        public bool APWFEnabled
        {
            get { return State.Get<bool>("APWFEnabled"); }
            set { State.Set("APWFEnabled", value); }
        }

        public bool CheckCredentials
        {
            get { return State.Get<bool>("CheckCredentials"); }
            set { State.Set("CheckCredentials", value); }
        }

        public bool UseESignOnTransitions
        {
            get { return State.Get<bool>("UseESignOnTransitions"); }
            set { State.Set("UseESignOnTransitions", value); }
        }

        public bool get_IsUniqueValueForFolders(ref object p1, ref object p2, IAMFolder4 p3)
        {
            throw State.NotKept("get_IsUniqueValueForFolders");
        }

        public bool IsFQDNSSupported()
        {
            throw State.NotKept("IsFQDNSSupported");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteQuery2(IAMSearchQuery p1, ref object p2, int p3, int p4, object p5)
        {
            throw State.NotKept("ExecuteQuery2");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteFolderQuery2(IAMFolderSearchQuery p1, ref object p2, int p3, int p4, object p5)
        {
            throw State.NotKept("ExecuteFolderQuery2");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMObjectQuery GetDeletedObjects(double p1, double p2)
        {
            throw State.NotKept("GetDeletedObjects");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteSimpleQuery(IAMSearchQuery p1, ref object p2, int p3, object p4)
        {
            throw State.NotKept("ExecuteSimpleQuery");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteSimpleFolderQuery(IAMFolderSearchQuery p1, ref object p2, int p3, object p4)
        {
            throw State.NotKept("ExecuteSimpleFolderQuery");
        }

        public string AssociatedExplorerRepositoryName
        {
            get { return State.Get<string>("AssociatedExplorerRepositoryName"); }
        }

        public object GetDistinctValues2(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, bool p2, int p3)
        {
            throw State.NotKept("GetDistinctValues2");
        }
    }
}
