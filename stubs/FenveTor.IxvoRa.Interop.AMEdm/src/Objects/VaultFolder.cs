// Stand-in for the vault server's COM objects (no COM here): a folder of an in-memory vault.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;

    /// <summary>A folder of a vault: its name and place in the tree, and its sub-folders and documents.</summary>
    internal partial class VaultFolder
    {
        private readonly VaultStore _store;
        private readonly List<IAMFSObject> _children = new List<IAMFSObject>();
        private readonly string _id;
        private readonly DateTime _created = DateTime.Now;
        private readonly string _createdBy = System.Environment.UserName;
        private VaultFolder _parent;
        private string _name;
        private string _globalID;

        internal VaultFolder(VaultStore store, VaultFolder parent, string name)
        {
            _store = store;
            _id = store.NewID();
            _parent = parent;
            _name = name;
            store.Add(this);
            // As a vault server does, the new folder gets its global ID.
            CreateGlobalID();
        }

        internal IAMFSObject Child(string displayName)
        {
            lock (_children)
            {
                return _children.Find(c => string.Equals(c.DisplayName, displayName, StringComparison.OrdinalIgnoreCase));
            }
        }

        internal void Attach(IAMFSObject child)
        {
            if (HasChildWithDisplayName(child.DisplayName))
            {
                throw new System.Runtime.InteropServices.COMException("The folder " + Path + " already holds an object named " + child.DisplayName + ".", unchecked((int)0x800700B7));
            }
            lock (_children)
            {
                _children.Add(child);
            }
        }

        internal void Detach(IAMFSObject child)
        {
            lock (_children)
            {
                _children.Remove(child);
            }
        }

        private string UniqueName(string baseName)
        {
            string name = baseName;
            for (int i = 2; HasChildWithDisplayName(name); i++)
            {
                name = baseName + " (" + i + ")";
            }
            return name;
        }

        public string ID
        {
            get { return _id; }
        }

        public string GlobalID
        {
            get { return _globalID; }
            set { _globalID = value; }
        }

        public string CreateGlobalID()
        {
            return _globalID = Guid.NewGuid().ToString("B").ToUpperInvariant();
        }

        public string Name
        {
            get { return _name; }
        }

        public string DisplayName
        {
            get { return _name; }
            set
            {
                if (_parent != null && !string.Equals(value, _name, StringComparison.OrdinalIgnoreCase) && _parent.HasChildWithDisplayName(value))
                {
                    throw new System.Runtime.InteropServices.COMException("The folder " + _parent.Path + " already holds an object named " + value + ".", unchecked((int)0x800700B7));
                }
                _name = value;
            }
        }

        public string Path
        {
            get { return _parent == null ? "\\" : (_parent._parent == null ? "" : _parent.Path) + "\\" + _name; }
        }

        public object ParentFolder
        {
            get { return _parent; }
        }

        public bool IsFolder
        {
            get { return true; }
        }

        public DateTime Created
        {
            get { return _created; }
        }

        public string CreatedBy
        {
            get { return _createdBy; }
        }

        public bool CanDelete
        {
            get { return _parent != null; }
        }

        public bool IsConfigurable
        {
            get { return false; }
        }

        public bool IsProject
        {
            get { return false; }
        }

        public object NewFolder()
        {
            return NewFolderWithName(UniqueName("New Folder"));
        }

        public object NewFolderWithName(string name)
        {
            VaultFolder folder = new VaultFolder(_store, this, name);
            try
            {
                Attach(folder);
            }
            catch
            {
                _store.Remove(folder.ID);
                throw;
            }
            return folder;
        }

        public AMDocument NewDocument(AMDocumentType documentType, AMDocumentTemplate template)
        {
            VaultDocument document = new VaultDocument(_store, this, UniqueName("New Document"), documentType);
            Attach(document);
            return document;
        }

        public bool HasChildWithDisplayName(string displayName)
        {
            return Child(displayName) != null;
        }

        public IAMFSObject get_FSObjectWithDisplayName(int kind, string displayName)
        {
            IAMFSObject child = Child(displayName);
            if (child == null)
            {
                throw VaultStore.NotFound(Path + "\\" + displayName);
            }
            return child;
        }

        public void DeleteFSObjectWithID(string id)
        {
            IAMFSObject child;
            lock (_children)
            {
                child = _children.Find(c => string.Equals(c.ID, id, StringComparison.OrdinalIgnoreCase));
            }
            if (child == null)
            {
                throw VaultStore.NotFound(id);
            }
            VaultFolder folder = child as VaultFolder;
            if (folder != null)
            {
                foreach (IAMFSObject item in folder.Items())
                {
                    folder.DeleteFSObjectWithID(item.ID);
                }
            }
            Detach(child);
            _store.Remove(id);
            lock (_store.Deleted) _store.Deleted.Add(new KeyValuePair<IAMFSObject, DateTime>(child, DateTime.Now));
        }

        internal List<IAMFSObject> Items()
        {
            lock (_children)
            {
                return new List<IAMFSObject>(_children);
            }
        }

        public int GetDocumentCount(int kind)
        {
            return Items().FindAll(c => !c.IsFolder).Count;
        }

        public int GetFolderCount(int kind)
        {
            return Items().FindAll(c => c.IsFolder).Count;
        }

        public void Move(IAMFolder4 target)
        {
            VaultFolder to = target as VaultFolder;
            if (to == null || _parent == null)
            {
                throw State.NotKept("Move");
            }
            for (VaultFolder f = to; f != null; f = f._parent)
            {
                if (f == this) throw new ArgumentException("A folder cannot move into itself.");
            }
            to.Attach(this);
            _parent.Detach(this);
            _parent = to;
        }

        internal void Reparent(VaultFolder to)
        {
            _parent = to;
        }

        /// <summary>Releases the object; the folder stays in its vault.</summary>
        public void Dispose()
        {
        }
    }
}
