// Stand-in for the vault server's COM objects (no COM here): the lookup lists of an in-memory vault.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AMOm = FenveTor.IxvoRa.Interop.AMOm;

    internal sealed partial class VaultStore
    {
        /// <summary>The lookup lists of the vault, in the order they were made.</summary>
        public readonly List<VaultLookupList> LookupLists = new List<VaultLookupList>();
    }

    internal partial class VaultEnvironment
    {
        public AMOm.IAMTableViewCollection LookupLists
        {
            get { return (AMOm.IAMTableViewCollection)VaultObjectHandler.Create(new VaultLookupLists(_store), @"IAMTableViewCollection\d*", "AMTableViewCollection"); }
        }

        public object NewLookupList(string name)
        {
            var list = new VaultLookupList(_store.NewID(), name);
            lock (_store.LookupLists)
            {
                if (_store.LookupLists.Any(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase)))
                    throw new System.Runtime.InteropServices.COMException("The vault already has a lookup list named " + name + ".", unchecked((int)0x800700B7));
                _store.LookupLists.Add(list);
            }
            return list.Create();
        }

        public object GetLookupListWithID(string objectID)
        {
            object key = objectID;
            return new VaultLookupLists(_store).Item(ref key);
        }

        public object GetLookupListWithName(string name)
        {
            object key = name;
            return new VaultLookupLists(_store).Item(ref key);
        }
    }

    /// <summary>The lookup lists of a vault (IAMTableViewCollection), by index, name or ID.</summary>
    internal sealed class VaultLookupLists : VaultObjectHandler
    {
        private readonly List<VaultLookupList> _lists;

        public VaultLookupLists(VaultStore store)
        {
            lock (store.LookupLists) _lists = store.LookupLists.ToList();
        }

        public int Count() { return _lists.Count; }

        public int get_Index(ref object Key)
        {
            if (Key is int)
                return (int)Key >= 0 && (int)Key < _lists.Count ? (int)Key : -1;
            string name = Convert.ToString(Key);
            return _lists.FindIndex(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(l.ID, name, StringComparison.OrdinalIgnoreCase));
        }

        public object Item(ref object Key)
        {
            int index = get_Index(ref Key);
            if (index < 0)
                throw VaultStore.NotFound(Convert.ToString(Key));
            return _lists[index].Create();
        }
    }

    /// <summary>A lookup list (IAMLookupList): its names and values.</summary>
    internal sealed class VaultLookupList : VaultObjectHandler
    {
        private readonly List<object> _values = new List<object>();

        public VaultLookupList(string id, string name)
        {
            this["ID"] = id;
            this["Name"] = name;
            this["DisplayName"] = name;
        }

        public string ID { get { return (string)this["ID"]; } }

        public string Name { get { return (string)this["Name"]; } }

        public object Create()
        {
            return VaultObjectHandler.Create(this, @"IAMLookupList\d*", "AMLookupList");
        }

        public void AddValue(object Value)
        {
            lock (_values) _values.Add(Value);
        }

        public void RemoveValue(object Value)
        {
            lock (_values) _values.Remove(Value);
        }

        public void ClearLookupList()
        {
            lock (_values) _values.Clear();
        }

        public object get_Values()
        {
            lock (_values) return _values.ToArray();
        }
    }
}
