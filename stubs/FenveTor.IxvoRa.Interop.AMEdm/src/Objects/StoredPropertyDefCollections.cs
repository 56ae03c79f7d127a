// Stand-in for the vault server's COM objects (no COM here): the stored property definition collections of an in-memory vault, and the versions of a document read with such a collection.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AMOm = FenveTor.IxvoRa.Interop.AMOm;

    internal sealed partial class VaultStore
    {
        /// <summary>The stored property definition collections of the vault, in the order they were made.</summary>
        public readonly List<VaultStoredCollection> StoredCollections = new List<VaultStoredCollection>();
    }

    internal partial class VaultEnvironment
    {
        public AMOm.IAMTableViewCollection StoredPropertyDefCollections
        {
            get { return (AMOm.IAMTableViewCollection)VaultObjectHandler.Create(new VaultStoredCollections(_store), @"IAMTableViewCollection\d*", "AMTableViewCollection", @"IAMTableView"); }
        }

        public object NewStoredPropertyDefCollection(string name)
        {
            var collection = new VaultStoredCollection(_store.NewID(), name);
            lock (_store.StoredCollections)
            {
                if (_store.StoredCollections.Any(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)))
                    throw new System.Runtime.InteropServices.COMException("The vault already has a collection named " + name + ".", unchecked((int)0x800700B7));
                _store.StoredCollections.Add(collection);
            }
            return collection.Create();
        }
    }

    /// <summary>
    /// The collections of a vault (IAMTableViewCollection, IAMTableView): by index or name; each row
    /// ID, class, name.
    /// </summary>
    internal sealed class VaultStoredCollections : VaultObjectHandler
    {
        private readonly List<VaultStoredCollection> _collections;

        public VaultStoredCollections(VaultStore store)
        {
            lock (store.StoredCollections) _collections = store.StoredCollections.ToList();
        }

        public int Count() { return _collections.Count; }
        public int get_RowCount() { return _collections.Count; }
        public int get_ColumnCount() { return 3; }
        public string GetRowAMID(int row) { return _collections[row].ID; }

        public object GetMultipleRowColumns(int startRow, int numberOfRows)
        {
            return _collections.Skip(startRow).Take(numberOfRows < 0 ? _collections.Count : numberOfRows)
                .Select(c => (object)new object[] { c.ID, "AMStoredPropertyDefCollection", c.Name }).ToArray();
        }

        public int get_Index(ref object Key)
        {
            if (Key is int)
                return (int)Key >= 0 && (int)Key < _collections.Count ? (int)Key : -1;
            string name = Convert.ToString(Key);
            return _collections.FindIndex(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(c.ID, name, StringComparison.OrdinalIgnoreCase));
        }

        public object Item(ref object Key)
        {
            int index = get_Index(ref Key);
            if (index < 0)
                throw VaultStore.NotFound(Convert.ToString(Key));
            return _collections[index].Create();
        }
    }

    /// <summary>
    /// A stored collection of property definitions (IAMStoredPropertyDefCollection) with its
    /// definitions (IAMTableViewCollection), each row ID, class, name, then four columns the
    /// stand-in keeps empty, then the name of the definition's property set.
    /// </summary>
    internal sealed class VaultStoredCollection : VaultObjectHandler
    {
        private readonly List<AMOm.DAMPropertyDef2> _definitions = new List<AMOm.DAMPropertyDef2>();

        public VaultStoredCollection(string id, string name)
        {
            this["ID"] = id;
            this["Name"] = name;
            this["DisplayName"] = name;
        }

        public string ID { get { return (string)this["ID"]; } }

        public string Name { get { return (string)this["Name"]; } }

        /// <summary>The full names ("Set.Name") of the definitions, in order.</summary>
        public List<string> FullNames()
        {
            lock (_definitions) return _definitions.Select(FullName).ToList();
        }

        public object Create()
        {
            return VaultObjectHandler.Create(this, @"IAMStoredPropertyDefCollection", "AMStoredPropertyDefCollection");
        }

        public object get_PropertyDefs()
        {
            return VaultObjectHandler.Create(new Definitions(this), @"IAMTableViewCollection\d*", "AMTableViewCollection", @"IAMTableView");
        }

        private static string FullName(AMOm.DAMPropertyDef2 definition)
        {
            return ((AMOm.IAMPropertySet)definition.PropertySet).Name + "." + definition.Name;
        }

        private sealed class Definitions : VaultObjectHandler
        {
            private readonly VaultStoredCollection _owner;

            public Definitions(VaultStoredCollection owner)
            {
                _owner = owner;
            }

            private List<AMOm.DAMPropertyDef2> Items { get { lock (_owner._definitions) return _owner._definitions.ToList(); } }

            public int Count() { return Items.Count; }
            public int get_RowCount() { return Items.Count; }
            public int get_ColumnCount() { return 8; }
            public object Item(ref object Key) { return Items[Convert.ToInt32(Key)]; }

            public object GetMultipleRowColumns(int startRow, int numberOfRows)
            {
                var items = Items;
                return items.Skip(startRow).Take(numberOfRows < 0 ? items.Count : numberOfRows)
                    .Select(d => (object)new object[] { d.ID, "AMPropertyDef", d.Name, null, null, null, null, ((AMOm.IAMPropertySet)d.PropertySet).Name }).ToArray();
            }

            public void Add(ref object Item, ref object Key, ref object Position, ref object LocalName)
            {
                lock (_owner._definitions) _owner._definitions.Add((AMOm.DAMPropertyDef2)Item);
            }

            public void Clear()
            {
                lock (_owner._definitions) _owner._definitions.Clear();
            }
        }
    }
}
