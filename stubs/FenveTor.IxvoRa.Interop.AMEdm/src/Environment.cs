// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): environment.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMEDMEnvironmentClass.</summary>
    public partial interface AMEDMEnvironment : IAMEDMEnvironment13
    {
    }

    public partial interface IAMEDMEnvironment
    {
    }

    public partial interface IAMEDMEnvironment9 : IAMEDMEnvironment
    {
        void ApplyTmpFieldPathDefinition();
        void CopyDocumentTypePrivileges(ref object p1, ref object p2);
        void CreateFieldPathDefinition();
        void CreateTmpFieldPathDefinition();
        void DeleteTmpFieldPathDefinition();
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableDocumentTypes(string p1, string p2, ref object p3, int p4);
        object GetDocRefType(string p1);
        object GetDocumentType(string p1);
        object GetExtensionMapping(string p1);
        object GetFieldPathDefinition(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1);
        object GetFieldPathLevel(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1);
        object GetGlobalSearchQuery(string p1);
        object GetLookupListWithID(string p1);
        object GetLookupListWithName(string p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetMappedDocumentTypes(string p1);
        System.DateTime GetModificationDate();
        object GetNavigationView(string p1);
        object GetPropertySet(string p1);
        object GetReport(string p1);
        object GetStoredPropertyDefCollection(string p1);
        object GetStoredSearchQuery(string p1);
        object GetUIExtensionRef(string p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetUIExtensionRefsWithTypeID(string p1);
        object GetWorkPackageTemplate(string p1);
        object GetWorkflowDefinition(string p1);
        object NewDocRefType(string p1);
        object NewDocumentType(string p1);
        object NewExtensionMapping(string p1);
        object NewGlobalSearchQuery(string p1);
        object NewLookupList(string p1);
        object NewNavigationView(string p1);
        object NewPropertySet(string p1);
        object NewReport(string p1);
        object NewStoredPropertyDefCollection(string p1);
        object NewStoredSearchQuery(string p1);
        object NewUIExtensionRef(string p1);
        object NewWorkPackageTemplate(string p1);
        object NewWorkflowDefinition(string p1);
        void SetUserRolePrivileges(ref object p1, ref object p2, ref object p3, int p4);
        void UpdateModificationDate();
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllDocumentProperties { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AvailableNavigationViews { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AvailableToDoPersonAdditionalPrivileges { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection CustomToDoPersonAdditionalPrivileges { get; }
        AMDocumentType DefaultDocumentType { get; set; }
        AMStoredPropertyDefCollection DefaultStoredPropertyDefCollection { get; set; }
        string DisplayName { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocRefTypes { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocumentTypes { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection ExtensionMappings { get; }
        object FieldPathDefinition { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection GlobalSearchQueries { get; }
        System.DateTime LastChanged { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection LookupLists { get; }
        string Name { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection NavigationViews { get; }
        object PreferredForSearchPropertyDefCollection { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection PropertySets { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Reports { get; }
        object SearchPropertyDefCollection { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection StoredPropertyDefCollections { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection StoredSearchQueries { get; }
        object TmpFieldPathDefinition { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection UIExtensionRefs { get; }
        bool UseDTSecurity { get; set; }
        bool UseRoleBasedSecurity { get; set; }
        AMStoredPropertyDefCollection UserPropertyDefCollection { get; set; }
        int VersionNumber { get; }
        object WorkListColumnPropertyDefCollection { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkPackageTemplates { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowDefinitions { get; }
    }

    public partial interface IAMEDMEnvironment10 : IAMEDMEnvironment9
    {
        object GetFolderType(string p1);
        object NewFolderType(string p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllFolderProperties { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllUnassignedProperties { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllowedInFieldPathProperties { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection FolderTypes { get; }
    }

    public partial interface IAMEDMEnvironment11 : IAMEDMEnvironment10
    {
        object GetICProjectDefinition(string p1);
        object NewICProjectDefinition(string p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection ICProjectDefinitions { get; }
    }

    public partial interface IAMEDMEnvironment12 : IAMEDMEnvironment11
    {
        bool EnableRenditions { get; set; }
    }

    public partial interface IAMEDMEnvironment13 : IAMEDMEnvironment12
    {
        object GetStoredFolderSearchQuery(string p1);
        object NewStoredFolderSearchQuery(string p1);
        object FolderSearchPropertyDefCollection { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection StoredFolderSearchQueries { get; }
    }
}
