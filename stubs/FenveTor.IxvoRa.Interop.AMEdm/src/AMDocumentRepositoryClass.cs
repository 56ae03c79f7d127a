// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the AMDocumentRepositoryClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class AMDocumentRepositoryClass : AMDocumentRepository
    {
        /// <summary>
        /// This stub keeps its property values in memory, while an interop coclass reads and writes
        /// each property through the COM server, so nothing set or read here reaches a vault.
        /// </summary>
        private readonly StandInState State = new StandInState("AMDocumentRepositoryClass");

        public string AMFSSharePath
        {
            get { return State.Get<string>("AMFSSharePath"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Baselines
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("Baselines"); }
        }

        public string ContextPath
        {
            get { return State.Get<string>("ContextPath"); }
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

        public string EDMServerVersion
        {
            get { return State.Get<string>("EDMServerVersion"); }
        }

        /// <summary>
        /// Each method of this stub, though not its properties, throws the exception that
        /// State.NotKept returns instead of making the COM call that an interop coclass makes, so a
        /// caller gets no query result, document, baseline or sequence number from it.
        /// </summary>
        public IAMMultiContextQueryResult ExecuteMultiContextQuery2(IAMSearchQuery theSearchQuery, string waNameFilter, int p3, bool includeAllWorkLists, object p5, int p6)
        {
            throw State.NotKept("ExecuteMultiContextQuery2");
        }

        public IAMMultiContextQueryResult ExecuteMultiContextQuery(IAMSearchQuery theSearchQuery, object p2, int p3)
        {
            throw State.NotKept("ExecuteMultiContextQuery");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteReport(ref object objectIDObj, ref object scope, bool recursive)
        {
            throw State.NotKept("ExecuteReport");
        }

        public object GetAnyWorkPackage(string objectID)
        {
            throw State.NotKept("GetAnyWorkPackage");
        }

        public object GetBaseline(string objectID)
        {
            throw State.NotKept("GetBaseline");
        }

        public void GetDBDriverVersionInfo(out string fileNameTemp, out string versionTemp, out string descriptionTemp)
        {
            throw State.NotKept("GetDBDriverVersionInfo");
        }

        public object GetDistinctValues(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, int maxValues)
        {
            throw State.NotKept("GetDistinctValues");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableView GetNavigationItems(AMNavigationView p1, ref object objNavigationPath, object p3, int p4)
        {
            throw State.NotKept("GetNavigationItems");
        }

        public object GetSelection(string objectID)
        {
            throw State.NotKept("GetSelection");
        }

        public object GetSubWorkPackage(string objectID)
        {
            throw State.NotKept("GetSubWorkPackage");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableView GetUserPrivileges(string userName, ref object enclosureIDObj, int p3)
        {
            throw State.NotKept("GetUserPrivileges");
        }

        public object GetWorkList(string objectID)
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

        public bool IsRevoked
        {
            get { return State.Get<bool>("IsRevoked"); }
        }

        public bool IsWorkIsolationMode
        {
            get { return State.Get<bool>("IsWorkIsolationMode"); }
        }

        public object LoadPropertyValues(object underlyingObject, ref object propertyDefsObj, ref int errorIndex)
        {
            throw State.NotKept("LoadPropertyValues");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection MainWorkPackages
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("MainWorkPackages"); }
        }

        public object MakeSelection(FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection p1)
        {
            throw State.NotKept("MakeSelection");
        }

        public System.DateTime MomentDate
        {
            get { return State.Get<System.DateTime>("MomentDate"); }
        }

        public object NewBaseline()
        {
            throw State.NotKept("NewBaseline");
        }

        public object NewSelection()
        {
            throw State.NotKept("NewSelection");
        }

        public object NewSubWorkPackage(AMWorkPackageTemplate p1)
        {
            throw State.NotKept("NewSubWorkPackage");
        }

        public FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS OtherWLAccessRights
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS>("OtherWLAccessRights"); }
        }

        public string PatchCode
        {
            get { return State.Get<string>("PatchCode"); }
        }

        public void PurgeDocumentWithID(string objectID)
        {
            throw State.NotKept("PurgeDocumentWithID");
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

        public void ResetSequence(string name, int newNumber)
        {
            throw State.NotKept("ResetSequence");
        }

        public void SavePropertyValues(object underlyingObject, ref object propertySetIDobj, ref object propValues)
        {
            throw State.NotKept("SavePropertyValues");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Selections
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("Selections"); }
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

        public bool get_IsUniqueValue(ref object propNameObj, ref object p2, IAMDocument10 p3)
        {
            throw State.NotKept("get_IsUniqueValue");
        }

        public int get_NextSequenceNumber(string name)
        {
            throw State.NotKept("get_NextSequenceNumber");
        }

        public string get_Path(bool amfsPath)
        {
            throw State.NotKept("get_Path");
        }

        public int get_SequenceNumber(string name)
        {
            throw State.NotKept("get_SequenceNumber");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableFolderTypes(IAMFolder p1, out bool allowNoType)
        {
            throw State.NotKept("GetCreatableFolderTypes");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableProjects(IAMFolder p1)
        {
            throw State.NotKept("GetCreatableProjects");
        }

        public object NewProjectFolder(IAMFolder p1, ICProjectDefinition p2, string name)
        {
            throw State.NotKept("NewProjectFolder");
        }

        public void RemoveAndPurgeSelection(ref object id)
        {
            throw State.NotKept("RemoveAndPurgeSelection");
        }

        /// <summary>Whether saved property values count as a change of the document (on until a caller turns it off).</summary>
        public bool DetectChangedDocuments
        {
            get { return !State.Has("DetectChangedDocuments") || State.Get<bool>("DetectChangedDocuments"); }
            set { State.Set("DetectChangedDocuments", value); }
        }

        public bool APWFEnabled
        {
            get { return State.Get<bool>("APWFEnabled"); }
            set { State.Set("APWFEnabled", value); }
        }

        public object AuditTrail
        {
            get { return State.Get<object>("AuditTrail"); }
        }

        public bool CheckCredentials
        {
            get { return State.Get<bool>("CheckCredentials"); }
            set { State.Set("CheckCredentials", value); }
        }

        public bool DisableWorkAreas
        {
            get { return State.Get<bool>("DisableWorkAreas"); }
            set { State.Set("DisableWorkAreas", value); }
        }

        public bool UseESignOnTransitions
        {
            get { return State.Get<bool>("UseESignOnTransitions"); }
            set { State.Set("UseESignOnTransitions", value); }
        }

        public bool get_IsUniqueValueForFolders(ref object propNameObj, ref object p2, IAMFolder4 p3)
        {
            throw State.NotKept("get_IsUniqueValueForFolders");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteFolderQuery2(IAMFolderSearchQuery searchQuery, ref object propertyDefsObj, int flags, int sortOn, object scope)
        {
            throw State.NotKept("ExecuteFolderQuery2");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteQuery2(IAMSearchQuery searchQuery, ref object propDefs, int flags, int sortOn, object scope)
        {
            throw State.NotKept("ExecuteQuery2");
        }

        public bool IsFQDNSSupported()
        {
            throw State.NotKept("IsFQDNSSupported");
        }

        public string AssociatedExplorerRepositoryName
        {
            get { return State.Get<string>("AssociatedExplorerRepositoryName"); }
        }

        public object GetDistinctValues2(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, bool useEffectivity, int p3)
        {
            throw State.NotKept("GetDistinctValues2");
        }
    }
}
