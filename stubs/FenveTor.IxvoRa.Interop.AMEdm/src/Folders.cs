// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): folders.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMConfigurableFolderClass.</summary>
    public partial interface AMConfigurableFolder : IAMConfigurableFolder
    {
    }

    /// <summary>Coclass interface of AMFolderTypeClass.</summary>
    public partial interface AMFolderType : IAMFolderType2
    {
    }

    public partial interface IAMConfigurableFolder
    {
        void ChangeFolderType(AMFolderType p1);
        string Description { get; set; }
        object FolderType { get; }
    }

    public partial interface IAMFieldPathControlledFolder
    {
        AMFieldPathLevel FieldPathLevel { get; }
    }

    public partial interface IAMFolder
    {
    }

    public partial interface IAMFolder4 : IAMFolder
    {
        void DeleteFSObjectWithID(string objectID);
        void GetChildPossibleNames(int p1, ref object theNames);
        int GetDocumentCount(int p1);
        bool HasChildWithDisplayName(string displayName);
        AMDocument NewDocument(AMDocumentType p1, AMDocumentTemplate p2);
        object NewFolder();
        object NewFolderWithName(string name);
        void UnDeleteFSObject(IAMFSObject theFSObject, bool createDraft);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_Elements(int kind, object p2, int p3);
        IAMFSObject get_FSObjectWithDisplayName(int p1, string displayName);
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS DefaultDocumentAccessRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS DefaultRedliningAccessRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection DeletedFSObjects { get; }
    }

    public partial interface IAMFolder5 : IAMFolder4
    {
        string CreateGlobalID();
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableFolderTypes(out bool allowNoType);
        AMConfigurableFolder NewConfigurableFolder(AMFolderType p1, string name);
        AMConfigurableFolder ConfigurableFolder { get; }
        string FolderTypeDisplayName { get; }
        string FolderTypeName { get; }
        string GlobalID { get; set; }
        bool IsConfigurable { get; }
    }

    public partial interface IAMFolder6 : IAMFolder5
    {
        bool CheckWorkflowInterlock(string name, int p2, bool defaultValue);
        object ConvertToConfigurableFolder(AMFolderType p1);
        object ConvertToProjectFolder(ICProjectDefinition p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableFolderTypesEx(out bool allowNoType, bool projectsOnly, bool p3);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableProjects();
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetDepthFirstProjects(bool includeReleased);
        int GetFolderCount(int p1);
        string GetMasterProjectScope();
        IAMFolder6 GetParentProject();
        object GetTopmostProject();
        object NewProjectFolder(ICProjectDefinition p1, string name);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_ElementsEx(int p1, ref object propertyIds, int p3, int p4);
        bool IsProject { get; }
        object ProjectDefinition { get; }
    }

    public partial interface IAMFolder7 : IAMFolder6
    {
        void PurgeFSObject(IAMFSObject theFSObject, object p2);
    }

    public partial interface IAMFolder8 : IAMFolder7
    {
        string ParentProjectID { get; }
    }

    public partial interface IAMFolderSearchQuery
    {
        object GetPropertyFilter(string objectID);
        object NewPropertyFilter(string name);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection FolderTypeFilters { get; }
        bool LogicalOR { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection PropertyFilters { get; }
    }

    public partial interface IAMFolderSearchQuery2 : IAMFolderSearchQuery
    {
        string DisplayNameWildCard { get; set; }
        bool ExcludeAMFolder { get; set; }
    }

    public partial interface IAMFolderType
    {
    }

    public partial interface IAMFolderType2 : IAMFolderType
    {
        FenveTor.IxvoRa.Interop.AMOm.AMClass AMClass { get; }
        string ChangeName { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        int IconIndex { get; set; }
        string Name { get; }
        bool OnlyForProjects { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection PropertySets { get; }
    }

    public partial interface IAMStoredFolderSearchQuery : IAMFolderSearchQuery
    {
        string DisplayName { get; set; }
        string ID { get; }
        string Name { get; }
    }

    public partial interface IAMFilterChangedFolders
    {
        System.DateTime OnlyIncludeObjectsChangedSince { get; set; }
    }
}
