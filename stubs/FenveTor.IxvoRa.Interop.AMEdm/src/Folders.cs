// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): folders.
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
        void DeleteFSObjectWithID(string p1);
        void GetChildPossibleNames(int p1, ref object p2);
        int GetDocumentCount(int p1);
        bool HasChildWithDisplayName(string p1);
        AMDocument NewDocument(AMDocumentType p1, AMDocumentTemplate p2);
        object NewFolder();
        object NewFolderWithName(string p1);
        void UnDeleteFSObject(IAMFSObject p1, bool p2);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_Elements(int p1, object p2, int p3);
        IAMFSObject get_FSObjectWithDisplayName(int p1, string p2);
        object AccessRights { get; }
        object DefaultDocumentAccessRights { get; }
        object DefaultRedliningAccessRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection DeletedFSObjects { get; }
    }

    public partial interface IAMFolder5 : IAMFolder4
    {
        string CreateGlobalID();
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableFolderTypes(out bool p1);
        AMConfigurableFolder NewConfigurableFolder(AMFolderType p1, string p2);
        string FolderTypeDisplayName { get; }
        string FolderTypeName { get; }
        string GlobalID { get; set; }
        bool IsConfigurable { get; }
        AMConfigurableFolder ConfigurableFolder { get; }
    }

    public partial interface IAMFolder6 : IAMFolder5
    {
        bool CheckWorkflowInterlock(string p1, int p2, bool p3);
        object ConvertToConfigurableFolder(AMFolderType p1);
        object ConvertToProjectFolder(ICProjectDefinition p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableFolderTypesEx(out bool p1, bool p2, bool p3);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableProjects();
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetDepthFirstProjects(bool p1);
        int GetFolderCount(int p1);
        string GetMasterProjectScope();
        IAMFolder6 GetParentProject();
        object GetTopmostProject();
        object NewProjectFolder(ICProjectDefinition p1, string p2);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_ElementsEx(int p1, ref object p2, int p3, int p4);
        bool IsProject { get; }
        object ProjectDefinition { get; }
    }

    public partial interface IAMFolder7 : IAMFolder6
    {
        void PurgeFSObject(IAMFSObject p1, object p2);
    }

    public partial interface IAMFolder8 : IAMFolder7
    {
        string ParentProjectID { get; }
    }

    public partial interface IAMFolderSearchQuery
    {
        object GetPropertyFilter(string p1);
        object NewPropertyFilter(string p1);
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
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        int IconIndex { get; set; }
        string Name { get; }
        string ChangeName { get; set; }
        bool OnlyForProjects { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection PropertySets { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMClass AMClass { get; }
    }

    public partial interface IAMStoredFolderSearchQuery : IAMFolderSearchQuery
    {
        string DisplayName { get; set; }
        string ID { get; }
        string Name { get; }
    }
}
