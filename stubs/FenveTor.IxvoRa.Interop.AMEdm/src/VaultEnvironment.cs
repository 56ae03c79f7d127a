// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the members of the VaultEnvironment object, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    internal partial class VaultEnvironment : AMEDMEnvironment
    {
        private readonly StandInState State = new StandInState("VaultEnvironment");

        /// <summary>
        /// Every member here that calls State.NotKept always throws in this stub, unlike the server
        /// object, which carries the call out, so code that reaches one fails there.
        /// </summary>
        public void ApplyTmpFieldPathDefinition()
        {
            throw State.NotKept("ApplyTmpFieldPathDefinition");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AvailableNavigationViews
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("AvailableNavigationViews"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AvailableToDoPersonAdditionalPrivileges
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("AvailableToDoPersonAdditionalPrivileges"); }
        }

        public void CopyDocumentTypePrivileges(ref object src, ref object dest)
        {
            throw State.NotKept("CopyDocumentTypePrivileges");
        }

        public void CreateFieldPathDefinition()
        {
            throw State.NotKept("CreateFieldPathDefinition");
        }

        public void CreateTmpFieldPathDefinition()
        {
            throw State.NotKept("CreateTmpFieldPathDefinition");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection CustomToDoPersonAdditionalPrivileges
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("CustomToDoPersonAdditionalPrivileges"); }
        }

        public AMDocumentType DefaultDocumentType
        {
            get { return State.Get<AMDocumentType>("DefaultDocumentType") ?? _store.DefaultDocumentType; }
            set { State.Set("DefaultDocumentType", value); }
        }

        public AMStoredPropertyDefCollection DefaultStoredPropertyDefCollection
        {
            get { return State.Get<AMStoredPropertyDefCollection>("DefaultStoredPropertyDefCollection"); }
            set { State.Set("DefaultStoredPropertyDefCollection", value); }
        }

        public void DeleteTmpFieldPathDefinition()
        {
            throw State.NotKept("DeleteTmpFieldPathDefinition");
        }

        public string DisplayName
        {
            get { return State.Get<string>("DisplayName"); }
            set { State.Set("DisplayName", value); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocRefTypes
        {
            get { return VaultTypeList.Create(_store.DocRefTypes); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocumentTypes
        {
            get
            {
                var types = new System.Collections.Generic.List<object> { _store.DefaultDocumentType };
                lock (_store.DocumentTypes) types.AddRange(_store.DocumentTypes);
                return VaultTypeList.Create(types);
            }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection ExtensionMappings
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("ExtensionMappings"); }
        }

        public object FieldPathDefinition
        {
            get { return State.Get<object>("FieldPathDefinition"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableDocumentTypes(string userName, string extension, ref object enclosureIDAsObject, int p4)
        {
            throw State.NotKept("GetCreatableDocumentTypes");
        }

        public object GetDocRefType(string objectID)
        {
            throw State.NotKept("GetDocRefType");
        }

        public object GetDocumentType(string objectID)
        {
            throw State.NotKept("GetDocumentType");
        }

        public object GetExtensionMapping(string objectID)
        {
            throw State.NotKept("GetExtensionMapping");
        }

        public object GetFieldPathDefinition(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1)
        {
            throw State.NotKept("GetFieldPathDefinition");
        }

        public object GetFieldPathLevel(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1)
        {
            throw State.NotKept("GetFieldPathLevel");
        }

        public object GetGlobalSearchQuery(string objectID)
        {
            throw State.NotKept("GetGlobalSearchQuery");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetMappedDocumentTypes(string extension)
        {
            throw State.NotKept("GetMappedDocumentTypes");
        }

        public System.DateTime GetModificationDate()
        {
            throw State.NotKept("GetModificationDate");
        }

        public object GetNavigationView(string objectID)
        {
            throw State.NotKept("GetNavigationView");
        }

        public object GetPropertySet(string objectID)
        {
            return VaultPropertySets.Find(_store, objectID);
        }

        public object GetReport(string objectID)
        {
            throw State.NotKept("GetReport");
        }

        public object GetStoredPropertyDefCollection(string objectID)
        {
            throw State.NotKept("GetStoredPropertyDefCollection");
        }

        public object GetStoredSearchQuery(string objectID)
        {
            throw State.NotKept("GetStoredSearchQuery");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetUIExtensionRefsWithTypeID(string typeID)
        {
            throw State.NotKept("GetUIExtensionRefsWithTypeID");
        }

        public object GetUIExtensionRef(string objectID)
        {
            throw State.NotKept("GetUIExtensionRef");
        }

        public object GetWorkPackageTemplate(string objectID)
        {
            throw State.NotKept("GetWorkPackageTemplate");
        }

        public object GetWorkflowDefinition(string objectID)
        {
            throw State.NotKept("GetWorkflowDefinition");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection GlobalSearchQueries
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("GlobalSearchQueries"); }
        }

        public System.DateTime LastChanged
        {
            get { return State.Get<System.DateTime>("LastChanged"); }
        }

        public string Name
        {
            get { return State.Get<string>("Name"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection NavigationViews
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("NavigationViews"); }
        }

        public object NewDocRefType(string name)
        {
            return VaultTypeList.NewDocRefType(_store, name);
        }

        public object NewDocumentType(string name)
        {
            return VaultTypeList.NewDocumentType(_store, name);
        }

        public object NewExtensionMapping(string name)
        {
            throw State.NotKept("NewExtensionMapping");
        }

        public object NewGlobalSearchQuery(string name)
        {
            throw State.NotKept("NewGlobalSearchQuery");
        }

        public object NewNavigationView(string name)
        {
            throw State.NotKept("NewNavigationView");
        }

        public object NewPropertySet(string name)
        {
            throw State.NotKept("NewPropertySet");
        }

        public object NewReport(string name)
        {
            throw State.NotKept("NewReport");
        }

        public object NewStoredSearchQuery(string name)
        {
            throw State.NotKept("NewStoredSearchQuery");
        }

        public object NewUIExtensionRef(string name)
        {
            throw State.NotKept("NewUIExtensionRef");
        }

        public object NewWorkPackageTemplate(string name)
        {
            throw State.NotKept("NewWorkPackageTemplate");
        }

        public object NewWorkflowDefinition(string name)
        {
            throw State.NotKept("NewWorkflowDefinition");
        }

        public object PreferredForSearchPropertyDefCollection
        {
            get { return State.Get<object>("PreferredForSearchPropertyDefCollection"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection PropertySets
        {
            get { return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection)VaultPropertySets.Create(_store); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Reports
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("Reports"); }
        }

        public object SearchPropertyDefCollection
        {
            get { return State.Get<object>("SearchPropertyDefCollection"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection StoredSearchQueries
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("StoredSearchQueries"); }
        }

        public object TmpFieldPathDefinition
        {
            get { return State.Get<object>("TmpFieldPathDefinition"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection UIExtensionRefs
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("UIExtensionRefs"); }
        }

        public void UpdateModificationDate()
        {
            throw State.NotKept("UpdateModificationDate");
        }

        public bool UseDTSecurity
        {
            get { return State.Get<bool>("UseDTSecurity"); }
            set { State.Set("UseDTSecurity", value); }
        }

        public bool UseRoleBasedSecurity
        {
            get { return State.Get<bool>("UseRoleBasedSecurity"); }
            set { State.Set("UseRoleBasedSecurity", value); }
        }

        public AMStoredPropertyDefCollection UserPropertyDefCollection
        {
            get { return State.Get<AMStoredPropertyDefCollection>("UserPropertyDefCollection"); }
            set { State.Set("UserPropertyDefCollection", value); }
        }

        public int VersionNumber
        {
            get { return State.Get<int>("VersionNumber"); }
        }

        public object WorkListColumnPropertyDefCollection
        {
            get { return State.Get<object>("WorkListColumnPropertyDefCollection"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkPackageTemplates
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("WorkPackageTemplates"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowDefinitions
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("WorkflowDefinitions"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllFolderProperties
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("AllFolderProperties"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllUnassignedProperties
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("AllUnassignedProperties"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllowedInFieldPathProperties
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("AllowedInFieldPathProperties"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection FolderTypes
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("FolderTypes"); }
        }

        public object GetFolderType(string objectID)
        {
            throw State.NotKept("GetFolderType");
        }

        public object NewFolderType(string name)
        {
            throw State.NotKept("NewFolderType");
        }

        public object GetICProjectDefinition(string objectID)
        {
            throw State.NotKept("GetICProjectDefinition");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection ICProjectDefinitions
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("ICProjectDefinitions") ?? VaultFolderQueryResult.NoProjectDefinitions(); }
        }

        public object NewICProjectDefinition(string name)
        {
            throw State.NotKept("NewICProjectDefinition");
        }

        public bool EnableRenditions
        {
            get { return State.Get<bool>("EnableRenditions"); }
            set { State.Set("EnableRenditions", value); }
        }

        public object FolderSearchPropertyDefCollection
        {
            get { return State.Get<object>("FolderSearchPropertyDefCollection"); }
        }

        public object GetStoredFolderSearchQuery(string objectID)
        {
            throw State.NotKept("GetStoredFolderSearchQuery");
        }

        public object NewStoredFolderSearchQuery(string name)
        {
            throw State.NotKept("NewStoredFolderSearchQuery");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection StoredFolderSearchQueries
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection>("StoredFolderSearchQueries"); }
        }
    }
}
