// Stand-in for the vault server's COM objects (no COM here): a document of an in-memory vault.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;

    /// <summary>
    /// A document of a vault: its name, place, type (made without one: the vault's default type)
    /// and the user who last changed it.
    /// </summary>
    internal partial class VaultDocument
    {
        private readonly VaultStore _store;
        private readonly string _id;
        private readonly DateTime _created = DateTime.Now;
        private readonly string _createdBy = System.Environment.UserName;
        private VaultFolder _parent;
        private string _name;
        private object _documentType;
        private DateTime _modified;
        private string _modifiedBy;

        internal VaultDocument(VaultStore store, VaultFolder parent, string name, object documentType)
        {
            _store = store;
            _id = store.NewID();
            _parent = parent;
            _name = name;
            _documentType = documentType ?? store.DefaultDocumentType;
            _modified = _created;
            _modifiedBy = _createdBy;
            store.Add(this);
            // As a vault server does, the new document gets its global ID and the number of its first version.
            CreateGlobalID();
            VersionNr = "1";
        }

        public string ID
        {
            get { return _id; }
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
                if (!string.Equals(value, _name, StringComparison.OrdinalIgnoreCase) && _parent.HasChildWithDisplayName(value))
                {
                    throw new System.Runtime.InteropServices.COMException("The folder " + _parent.Path + " already holds an object named " + value + ".", unchecked((int)0x800700B7));
                }
                _name = value;
            }
        }

        public string Path
        {
            get { return (_parent.ParentFolder == null ? "" : _parent.Path) + "\\" + _name; }
        }

        public object ParentFolder
        {
            get { return _parent; }
        }

        public bool IsFolder
        {
            get { return false; }
        }

        public DateTime Created
        {
            get { return _created; }
        }

        public string CreatedBy
        {
            get { return _createdBy; }
        }

        public DateTime Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }

        public string ModifiedBy
        {
            get { return _modifiedBy; }
            set { _modifiedBy = value; }
        }

        public bool CanDelete
        {
            get { return true; }
        }

        public object DocumentType
        {
            get { return _documentType; }
        }

        public void ChangeDocumentType(IAMDocumentType6 documentType)
        {
            _documentType = documentType;
        }

        public void Move(IAMFolder4 target)
        {
            VaultFolder to = target as VaultFolder;
            if (to == null)
            {
                throw State.NotKept("Move");
            }
            to.Attach(this);
            _parent.Detach(this);
            _parent = to;
        }

        /// <summary>Releases the object; the document stays in its vault.</summary>
        public void Dispose()
        {
        }
    }
}
