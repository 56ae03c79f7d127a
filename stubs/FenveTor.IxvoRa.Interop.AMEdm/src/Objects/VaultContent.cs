// Stand-in for the vault server's COM objects (no COM here): the stored streams of a document of an in-memory vault (content, rendition, redlines, thumbnail and the named streams of its class), its global and version IDs.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using AMOm = FenveTor.IxvoRa.Interop.AMOm;

    internal sealed partial class VaultStore
    {
        private readonly Dictionary<string, byte[]> _streams = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The stream of a storage of an object; null when nothing was written to it.</summary>
        public byte[] ReadStream(string id, string storage)
        {
            lock (_streams)
            {
                byte[] content;
                return _streams.TryGetValue(id + "\\" + storage, out content) ? content : null;
            }
        }

        /// <summary>Stores the stream of a storage of an object; null removes it.</summary>
        public void WriteStream(string id, string storage, byte[] content)
        {
            lock (_streams)
            {
                if (content == null) _streams.Remove(id + "\\" + storage);
                else _streams[id + "\\" + storage] = content;
            }
        }

        /// <summary>The document whose property (GlobalID, VersionID) has the value.</summary>
        public string FindDocument(Func<VaultDocument, string> property, string value)
        {
            IAMFSObject found = Documents().Find(d => string.Equals(property((VaultDocument)d), value, StringComparison.OrdinalIgnoreCase));
            if (found == null)
            {
                throw NotFound(value);
            }
            return found.ID;
        }
    }

    /// <summary>A storage (stream kind) of an object's class, by name.</summary>
    internal sealed class VaultStorage : AMOm.AMStorage
    {
        public VaultStorage(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    internal partial class VaultDocument : AMOm.IPersistAMObject, IAMDocument16
    {
        /// <summary>The ID of the document's model in the cloud viewer, as set on it.</summary>
        public string ForgeID { get; set; }

        private readonly string _versionID = Guid.NewGuid().ToString("B").ToUpperInvariant();

        internal VaultStore Store { get { return _store; } }
        private string _globalID;

        public object ContentStorage { get { return new VaultStorage("Content"); } }

        public AMOm.AMStorage RedlineStorage { get { return new VaultStorage("Redlines"); } }

        public AMOm.AMStorage RenditionRedlinesStorage { get { return new VaultStorage("RenditionRedlines"); } }

        public AMOm.AMStorage RenditionStorage { get { return new VaultStorage("Rendition"); } }

        public AMOm.AMStorage ThumbnailStorage { get { return new VaultStorage("Thumbnail"); } }

        private int? _size;

        /// <summary>The size set on the document, else that of its content stream.</summary>
        public int Size
        {
            get { byte[] content = _store.ReadStream(_id, "Content"); return _size ?? (content == null ? 0 : content.Length); }
            set { _size = value; }
        }

        /// <summary>The version of the document; the in-memory vault keeps one version of each.</summary>
        public string VersionID
        {
            get { return _versionID; }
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

        /// <summary>
        /// Whether the stream of the storage (null: the content) exists, its size, and its name
        /// "{document ID}\storage", which is the path relative to the vault's streams (the
        /// in-memory vault has no stream folder, so the full path is the same).
        /// </summary>
        public string GetStreamInfo(AMOm.AMStorage storage, bool relativePath, bool p3, ref bool streamExists, bool p5, ref int streamSizeLSW, ref int streamSizeMSW)
        {
            string name = storage == null ? "Content" : ((VaultStorage)storage).Name;
            byte[] content = _store.ReadStream(_id, name);
            streamExists = content != null;
            streamSizeLSW = content == null ? 0 : content.Length;
            streamSizeMSW = 0;
            return GetStreamPath(storage, relativePath);
        }

        public string GetStreamPath(AMOm.AMStorage storage, bool relativePath)
        {
            return _id + "\\" + (storage == null ? "Content" : ((VaultStorage)storage).Name);
        }

        string AMOm.IPersistAMObject.GetClassID()
        {
            return "AMDocument";
        }

        void AMOm.IPersistAMObject.InitializeObject(AMOm.IAMSection section, AMOm.IAMObject amObject)
        {
            throw State.NotKept("InitializeObject");
        }

        /// <summary>The object holding the document's streams.</summary>
        AMOm.IAMObject AMOm.IPersistAMObject.AMObject
        {
            get { return (AMOm.IAMObject)VaultObjectHandler.Create(new VaultStreamHolder(this), @"IAMObject\d*", "DAMObject\\d*", "AMObject", "IAMExtendedObject"); }
        }
    }

    public partial class AMDocumentRepositoryClass
    {
        public string GetDocumentIDWithGlobalID(string globalID)
        {
            return Store.FindDocument(d => d.GlobalID, globalID);
        }

        public string GetFSObjectIDWithVersionID(string versionID)
        {
            return Store.FindDocument(d => d.VersionID, versionID);
        }
    }

    /// <summary>
    /// The storage object of a document (IAMObject): its streams by storage, a new storage version
    /// replacing the stream when it ends, or leaving the previous one when it is aborted; its
    /// attributes (IAMExtendedObject) are the document's property values.
    /// </summary>
    internal sealed class VaultStreamHolder : VaultObjectHandler
    {
        private readonly VaultStore _store;
        private readonly string _id;
        private readonly Dictionary<string, byte[]> _previous = new Dictionary<string, byte[]>();

        private readonly VaultDocument _document;

        public VaultStreamHolder(VaultDocument document)
        {
            _document = document;
            _store = document.Store;
            _id = document.ID;
            this["LongID"] = _id;
        }

        /// <summary>An attribute by name; _FTUPDATED (last indexed) is the time the document last changed.</summary>
        public object GetAttribute(string name)
        {
            return name == "_FTUPDATED" ? _document.Modified : _document.Value(name);
        }

        public object get_Class()
        {
            return VaultObjectHandler.Create(new VaultClass(), @"IAMClass", "AMClass");
        }

        public object GetStream(AMOm.AMStorage storage, uint mode, Guid iid)
        {
            string name = ((VaultStorage)storage).Name;
            bool create = (mode & 0x1000) != 0;
            byte[] content = _store.ReadStream(_id, name);
            if (content == null && !create)
            {
                throw new COMException("The object has no stream " + name + ".", unchecked((int)0x80030002));
            }
            return new VaultStream(create ? new byte[0] : content, (mode & 0x3) != 0 ? (Action<byte[]>)(bytes => { _store.WriteStream(_id, name, bytes); _document.Modified = DateTime.Now; }) : null);
        }

        public void BeginNewStorageVersion(AMOm.AMStorage storage)
        {
            string name = ((VaultStorage)storage).Name;
            _previous[name] = _store.ReadStream(_id, name);
        }

        public void EndNewStorageVersion(AMOm.AMStorage storage, object abort)
        {
            string name = ((VaultStorage)storage).Name;
            if (Convert.ToBoolean(abort) && _previous.ContainsKey(name))
            {
                _store.WriteStream(_id, name, _previous[name]);
            }
            _previous.Remove(name);
        }

        private sealed class VaultClass : VaultObjectHandler
        {
            public AMOm.AMStorage GetStorageWithName(string name)
            {
                return new VaultStorage(name);
            }
        }
    }

    /// <summary>A stream of a storage (IStream) in memory; Commit stores what was written.</summary>
    internal sealed class VaultStream : IStream
    {
        private readonly MemoryStream _content = new MemoryStream();
        private readonly Action<byte[]> _commit;

        public VaultStream(byte[] content, Action<byte[]> commit)
        {
            _content.Write(content, 0, content.Length);
            _content.Position = 0;
            _commit = commit;
        }

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int read = _content.Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, read);
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            if (_commit == null) throw new COMException("The stream is open for reading.", unchecked((int)0x80030005));
            _content.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero) Marshal.WriteInt32(pcbWritten, cb);
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            long position = _content.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero) Marshal.WriteInt64(plibNewPosition, position);
        }

        public void SetSize(long libNewSize)
        {
            _content.SetLength(libNewSize);
        }

        public void Commit(int grfCommitFlags)
        {
            if (_commit != null) _commit(_content.ToArray());
        }

        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG { type = 2, cbSize = _content.Length };
        }

        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) { throw new NotSupportedException(); }
        public void Revert() { throw new NotSupportedException(); }
        public void LockRegion(long libOffset, long cb, int dwLockType) { throw new NotSupportedException(); }
        public void UnlockRegion(long libOffset, long cb, int dwLockType) { throw new NotSupportedException(); }
        public void Clone(out IStream ppstm) { throw new NotSupportedException(); }
    }
}
