// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the members of the VaultFolder object, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    internal partial class VaultFolder : AMConfigurableFolder, IAMFolder8, IAMFSObject, IAMFieldPathControlledFolder
    {
        private readonly StandInState State = new StandInState("VaultFolder");

        /// <summary>
        /// As in VaultEnvironment, each member that calls State.NotKept always throws in this stub
        /// instead of acting on the folder as the server object does.
        /// </summary>
        public void ChangeFolderType(AMFolderType p1)
        {
            throw State.NotKept("ChangeFolderType");
        }

        public string Description
        {
            get { return State.Get<string>("Description"); }
            set { State.Set("Description", value); }
        }

        public object FolderType
        {
            get { return State.Get<object>("FolderType"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS>("AccessRights"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS DefaultDocumentAccessRights
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS>("DefaultDocumentAccessRights"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS DefaultRedliningAccessRights
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS>("DefaultRedliningAccessRights"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection DeletedFSObjects
        {
            get { return State.Get<FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection>("DeletedFSObjects"); }
        }

        public void GetChildPossibleNames(int p1, ref object theNames)
        {
            throw State.NotKept("GetChildPossibleNames");
        }

        public void UnDeleteFSObject(IAMFSObject theFSObject, bool createDraft)
        {
            throw State.NotKept("UnDeleteFSObject");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_Elements(int kind, object p2, int p3)
        {
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection)VaultElements.Create(ElementsOfKind(kind));
        }

        public AMConfigurableFolder ConfigurableFolder
        {
            get { return State.Get<AMConfigurableFolder>("ConfigurableFolder"); }
        }

        public string FolderTypeDisplayName
        {
            get { return State.Get<string>("FolderTypeDisplayName"); }
        }

        public string FolderTypeName
        {
            get { return State.Get<string>("FolderTypeName"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableFolderTypes(out bool allowNoType)
        {
            throw State.NotKept("GetCreatableFolderTypes");
        }

        public AMConfigurableFolder NewConfigurableFolder(AMFolderType p1, string name)
        {
            throw State.NotKept("NewConfigurableFolder");
        }

        public bool CheckWorkflowInterlock(string name, int p2, bool defaultValue)
        {
            throw State.NotKept("CheckWorkflowInterlock");
        }

        public object ConvertToConfigurableFolder(AMFolderType p1)
        {
            throw State.NotKept("ConvertToConfigurableFolder");
        }

        public object ConvertToProjectFolder(ICProjectDefinition p1)
        {
            throw State.NotKept("ConvertToProjectFolder");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableFolderTypesEx(out bool allowNoType, bool projectsOnly, bool p3)
        {
            throw State.NotKept("GetCreatableFolderTypesEx");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetCreatableProjects()
        {
            throw State.NotKept("GetCreatableProjects");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetDepthFirstProjects(bool includeReleased)
        {
            throw State.NotKept("GetDepthFirstProjects");
        }

        public string GetMasterProjectScope()
        {
            throw State.NotKept("GetMasterProjectScope");
        }

        public IAMFolder6 GetParentProject()
        {
            throw State.NotKept("GetParentProject");
        }

        public object GetTopmostProject()
        {
            throw State.NotKept("GetTopmostProject");
        }

        public object NewProjectFolder(ICProjectDefinition p1, string name)
        {
            throw State.NotKept("NewProjectFolder");
        }

        public object ProjectDefinition
        {
            get { return State.Get<object>("ProjectDefinition"); }
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_ElementsEx(int p1, ref object propertyIds, int p3, int p4)
        {
            throw State.NotKept("get_ElementsEx");
        }

        public void PurgeFSObject(IAMFSObject theFSObject, object p2)
        {
            throw State.NotKept("PurgeFSObject");
        }

        public string ParentProjectID
        {
            get { return State.Get<string>("ParentProjectID"); }
        }

        public bool Archive
        {
            get { return State.Get<bool>("Archive"); }
            set { State.Set("Archive", value); }
        }

        public IAMFSObject Copy(IAMFolder4 p1)
        {
            throw State.NotKept("Copy");
        }

        public string FileType
        {
            get { return State.Get<string>("FileType"); }
            set { State.Set("FileType", value); }
        }

        public string ImportedFrom
        {
            get { return State.Get<string>("ImportedFrom"); }
            set { State.Set("ImportedFrom", value); }
        }

        public string ModifiedBy
        {
            get { return State.Get<string>("ModifiedBy"); }
            set { State.Set("ModifiedBy", value); }
        }

        public System.DateTime Modified
        {
            get { return State.Get<System.DateTime>("Modified"); }
            set { State.Set("Modified", value); }
        }

        public int Size
        {
            get { return State.Get<int>("Size"); }
            set { State.Set("Size", value); }
        }

        public AMFieldPathLevel FieldPathLevel
        {
            get { return State.Get<AMFieldPathLevel>("FieldPathLevel"); }
        }
    }
}
