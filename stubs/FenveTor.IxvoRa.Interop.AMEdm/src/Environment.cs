// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): environment.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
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
        void CopyDocumentTypePrivileges(ref object src, ref object dest);
        void CreateFieldPathDefinition();
        void CreateTmpFieldPathDefinition();
        void DeleteTmpFieldPathDefinition();
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableDocumentTypes(string userName, string extension, ref object enclosureIDAsObject, int p4);
        object GetDocRefType(string objectID);
        object GetDocumentType(string objectID);
        object GetExtensionMapping(string objectID);
        object GetFieldPathDefinition(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1);
        object GetFieldPathLevel(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1);
        object GetGlobalSearchQuery(string objectID);
        object GetLookupListWithID(string objectID);
        object GetLookupListWithName(string name);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetMappedDocumentTypes(string extension);
        System.DateTime GetModificationDate();
        object GetNavigationView(string objectID);
        object GetPropertySet(string objectID);
        object GetReport(string objectID);
        object GetStoredPropertyDefCollection(string objectID);
        object GetStoredSearchQuery(string objectID);
        object GetUIExtensionRef(string objectID);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetUIExtensionRefsWithTypeID(string typeID);
        object GetWorkPackageTemplate(string objectID);
        object GetWorkflowDefinition(string objectID);
        object NewDocRefType(string name);
        object NewDocumentType(string name);
        object NewExtensionMapping(string name);
        object NewGlobalSearchQuery(string name);
        object NewLookupList(string name);
        object NewNavigationView(string name);
        object NewPropertySet(string name);
        object NewReport(string name);
        object NewStoredPropertyDefCollection(string name);
        object NewStoredSearchQuery(string name);
        object NewUIExtensionRef(string name);
        object NewWorkPackageTemplate(string name);
        object NewWorkflowDefinition(string name);
        void SetUserRolePrivileges(ref object roleNameOrIDAsObject, ref object privilegeNamesToDeleteAsObject, ref object privilegeNamesToAddAsObject, int flags);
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
        object GetFolderType(string objectID);
        object NewFolderType(string name);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllFolderProperties { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllUnassignedProperties { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllowedInFieldPathProperties { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection FolderTypes { get; }
    }

    public partial interface IAMEDMEnvironment11 : IAMEDMEnvironment10
    {
        object GetICProjectDefinition(string objectID);
        object NewICProjectDefinition(string name);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection ICProjectDefinitions { get; }
    }

    public partial interface IAMEDMEnvironment12 : IAMEDMEnvironment11
    {
        bool EnableRenditions { get; set; }
    }

    public partial interface IAMEDMEnvironment13 : IAMEDMEnvironment12
    {
        object GetStoredFolderSearchQuery(string objectID);
        object NewStoredFolderSearchQuery(string name);
        object FolderSearchPropertyDefCollection { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection StoredFolderSearchQueries { get; }
    }
}
