// Stand-in for the vault server's COM objects (no COM here): the elements of a folder (for the vault module, 009).
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;

    internal partial class VaultFolder
    {
        /// <summary>
        /// The children of the kind asked (1 documents, 2 folders, else all), in display-name order.
        /// </summary>
        internal List<IAMFSObject> ElementsOfKind(int kind)
        {
            lock (_children)
            {
                var result = _children.FindAll(c => kind == 2 ? c is VaultFolder : kind == 1 ? !(c is VaultFolder) : true);
                result.Sort((a, b) => string.Compare(a.DisplayName, b.DisplayName, StringComparison.OrdinalIgnoreCase));
                return result;
            }
        }
    }

    /// <summary>
    /// The elements of a folder (IAMTableViewCollection), indexed from 0 or by object ID.
    /// </summary>
    internal sealed class VaultElements : VaultObjectHandler
    {
        private readonly List<IAMFSObject> _items;

        private VaultElements(List<IAMFSObject> items)
        {
            _items = items;
        }

        public static object Create(List<IAMFSObject> items)
        {
            return VaultObjectHandler.Create(new VaultElements(items), @"IAMTableViewCollection\d*", "AMTableViewCollection");
        }

        public int Count()
        {
            return _items.Count;
        }

        public object Item(ref object Key)
        {
            int index = get_Index(ref Key);
            if (index < 0)
                throw VaultStore.NotFound(Convert.ToString(Key));
            return _items[index];
        }

        public int get_Index(ref object Key)
        {
            if (Key is int)
                return (int)Key >= 0 && (int)Key < _items.Count ? (int)Key : -1;
            string id = Convert.ToString(Key);
            return _items.FindIndex(i => string.Equals(i.ID, id, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;

    internal sealed partial class VaultStore
    {
        /// <summary>
        /// The reference types made in the vault (IAMDocRefType objects).
        /// </summary>
        internal readonly List<object> DocRefTypes = new List<object>();

        /// <summary>
        /// The document types made in the vault besides its default one (IAMDocumentType objects).
        /// </summary>
        internal readonly List<object> DocumentTypes = new List<object>();

        private AMDocumentType _defaultDocumentType;

        /// <summary>
        /// The vault's default document type, "Document".
        /// </summary>
        internal AMDocumentType DefaultDocumentType
        {
            get
            {
                lock (DocRefTypes)
                {
                    if (_defaultDocumentType == null)
                    {
                        var handler = new VaultObjectHandler();
                        handler["ID"] = NewID();
                        handler["Name"] = "Document";
                        handler["DisplayName"] = "Document";
                        _defaultDocumentType = (AMDocumentType)VaultTypeList.Keep(VaultObjectHandler.Create(handler, @"IAMDocumentType\d*", "AMDocumentType"), handler);
                    }
                    return _defaultDocumentType;
                }
            }
        }
    }

    /// <summary>
    /// A collection of the environment's types (IAMTableViewCollection), indexed from 0, by ID or by name.
    /// </summary>
    internal sealed class VaultTypeList : VaultObjectHandler
    {
        private readonly List<object> _items;

        private VaultTypeList(List<object> items)
        {
            _items = items;
        }

        public static FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Create(List<object> items)
        {
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection)VaultObjectHandler.Create(new VaultTypeList(items), @"IAMTableViewCollection\d*", "AMTableViewCollection");
        }

        private static readonly Dictionary<object, VaultObjectHandler> Handlers = new Dictionary<object, VaultObjectHandler>();

        /// <summary>
        /// Remembers the handler of a type object, so the list finds it by ID or name.
        /// </summary>
        internal static object Keep(object type, VaultObjectHandler handler)
        {
            lock (Handlers)
            {
                Handlers[type] = handler;
            }
            return type;
        }

        /// <summary>
        /// A new reference type of the vault, kept with the vault.
        /// </summary>
        public static object NewDocRefType(VaultStore store, string name)
        {
            return NewType(store, name, "AMDocRefType", store.DocRefTypes);
        }

        /// <summary>
        /// A new document type of the vault, kept with the vault.
        /// </summary>
        public static object NewDocumentType(VaultStore store, string name)
        {
            return NewType(store, name, "AMDocumentType", store.DocumentTypes);
        }

        private static object NewType(VaultStore store, string name, string coclass, List<object> types)
        {
            var handler = new VaultObjectHandler();
            handler["ID"] = store.NewID();
            handler["Name"] = name;
            handler["DisplayName"] = name;
            object type = Keep(VaultObjectHandler.Create(handler, "I" + coclass + @"\d*", coclass), handler);
            lock (types)
            {
                types.Add(type);
            }
            return type;
        }

        public int Count()
        {
            return _items.Count;
        }

        public object Item(ref object Key)
        {
            int index = get_Index(ref Key);
            if (index < 0)
                throw VaultStore.NotFound(Convert.ToString(Key));
            return _items[index];
        }

        public int get_Index(ref object Key)
        {
            if (Key is int)
                return (int)Key >= 0 && (int)Key < _items.Count ? (int)Key : -1;
            string key = Convert.ToString(Key);
            lock (Handlers)
            {
                return _items.FindIndex(i => Handlers.ContainsKey(i) &&
                    (string.Equals(Convert.ToString(Handlers[i]["ID"]), key, StringComparison.OrdinalIgnoreCase) || string.Equals(Convert.ToString(Handlers[i]["Name"]), key, StringComparison.OrdinalIgnoreCase)));
            }
        }
    }
}

namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>
    /// The work isolation settings of an in-memory vault session: off unless set.
    /// </summary>
    public partial class AMDocumentRepositoryClass : IAMWorkIsolationMode2
    {
        public int OnImportDocument { get; set; }

        public bool WorkIsolationMode { get; set; }
    }
}
