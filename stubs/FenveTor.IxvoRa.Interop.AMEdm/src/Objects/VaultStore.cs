// Stand-in for the vault server's COM objects (no COM here): the vaults of the in-memory server.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// One vault of the in-memory server: its folders and documents by ID, kept for the life of the
    /// process. A vault is made on its first open, with an empty root folder.
    /// </summary>
    internal sealed partial class VaultStore
    {
        private static readonly Dictionary<string, VaultStore> Vaults = new Dictionary<string, VaultStore>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, IAMFSObject> _objects = new Dictionary<string, IAMFSObject>(StringComparer.OrdinalIgnoreCase);

        private VaultStore(string dataStoreName, string name)
        {
            DataStoreName = dataStoreName;
            Name = name;
            Created = DateTime.Now;
            Root = new VaultFolder(this, null, string.Empty);
        }

        public string DataStoreName { get; private set; }

        public string Name { get; private set; }

        public DateTime Created { get; private set; }

        public VaultFolder Root { get; private set; }

        /// <summary>The objects deleted from the vault (VaultFolder.DeleteFSObjectWithID), each with its deletion time.</summary>
        public readonly List<KeyValuePair<IAMFSObject, DateTime>> Deleted = new List<KeyValuePair<IAMFSObject, DateTime>>();

        public static VaultStore Open(string dataStoreName, string vaultName)
        {
            string key = (dataStoreName ?? string.Empty) + "\\" + (vaultName ?? string.Empty);
            lock (Vaults)
            {
                VaultStore store;
                if (!Vaults.TryGetValue(key, out store))
                {
                    store = new VaultStore(dataStoreName, vaultName);
                    Vaults.Add(key, store);
                }
                return store;
            }
        }

        public string NewID()
        {
            return "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
        }

        public void Add(IAMFSObject item)
        {
            lock (_objects)
            {
                _objects[item.ID] = item;
            }
        }

        public void Remove(string id)
        {
            lock (_objects)
            {
                _objects.Remove(id);
            }
        }

        /// <summary>The documents of the vault.</summary>
        public List<IAMFSObject> Documents()
        {
            lock (_objects)
            {
                List<IAMFSObject> documents = new List<IAMFSObject>();
                foreach (IAMFSObject item in _objects.Values)
                {
                    if (!item.IsFolder) documents.Add(item);
                }
                return documents;
            }
        }

        private readonly Dictionary<string, Dictionary<string, object>> _propertyValues = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The property values of an object, by property name.</summary>
        public Dictionary<string, object> PropertyValues(string id)
        {
            lock (_propertyValues)
            {
                Dictionary<string, object> values;
                if (!_propertyValues.TryGetValue(id, out values))
                {
                    values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    _propertyValues.Add(id, values);
                }
                return values;
            }
        }

        public IAMFSObject Find(string id)
        {
            lock (_objects)
            {
                IAMFSObject item;
                return id != null && _objects.TryGetValue(id, out item) ? item : null;
            }
        }

        public int DocumentCount
        {
            get
            {
                lock (_objects)
                {
                    int count = 0;
                    foreach (IAMFSObject item in _objects.Values)
                    {
                        if (!item.IsFolder) count++;
                    }
                    return count;
                }
            }
        }

        /// <summary>The object at a path like "\Projects\Plant A\drawing.dwg" (the root is "\").</summary>
        public IAMFSObject FindPath(string path)
        {
            VaultFolder folder = Root;
            IAMFSObject current = Root;
            foreach (string part in (path ?? string.Empty).Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (folder == null) return null;
                current = folder.Child(part);
                if (current == null) return null;
                folder = current as VaultFolder;
            }
            return current;
        }

        /// <summary>The error a vault returns for an object that it does not hold.</summary>
        public static System.Runtime.InteropServices.COMException NotFound(string what)
        {
            return new System.Runtime.InteropServices.COMException("The vault holds no object " + what + ".", unchecked((int)0x80070002));
        }
    }
}
