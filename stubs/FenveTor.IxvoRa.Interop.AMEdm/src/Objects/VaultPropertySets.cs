// Stand-in for the vault server's COM objects (no COM here): the property sets of an in-memory vault and their definitions (added for the meridian proxy, 016).
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal sealed partial class VaultStore
    {
        /// <summary>
        /// The properties every vault has (their sets are the vault's own): those of a document that
        /// the stand-in keeps (VaultDocument.Value), and the document type, rendition format,
        /// rendition date and workflow status, which it keeps only when a value is saved for them.
        /// </summary>
        private static readonly string[] SystemPropertyNames =
        {
            "CommonPropertySet._INTERNALNAME", "CommonPropertySet._DISPLAYNAME", "AMDocumentPropertySet._GLOBALID",
            "AMVersionablePropertySet._VERSIONNUMBER", "AMFSObjectPropertySet._SIZE", "AMFSObjectPropertySet._CREATEDBY",
            "AMFSObjectPropertySet._CREATED", "AMFSObjectPropertySet._MODIFIEDBY", "AMFSObjectPropertySet._MODIFIED",
            "AMDocumentPropertySet.*class%.CommonPropertySet._INTERNALNAME", "BCRenditionPropertySet._FORMAT",
            "AMDocumentWorkFlowPropertySet._STATUS", "AMDocumentPropertySet._RENDITION_UPDATED",
        };

        /// <summary>
        /// The kind of value (PROPERTYTYPE_*) of a property: that of the values saved for it, the
        /// date and number kinds of the vault's own dates and sizes, else text.
        /// </summary>
        public int PropertyKind(string fullName)
        {
            object value;
            lock (_propertyValues)
            {
                value = _propertyValues.Values.Select(v => { lock (v) return v.TryGetValue(fullName, out var saved) ? saved : null; }).FirstOrDefault(v => v != null);
            }
            if (value == null && (fullName.EndsWith("._CREATED") || fullName.EndsWith("._MODIFIED") || fullName.EndsWith("._RENDITION_UPDATED"))) return 8;
            if (value == null && fullName.EndsWith("._SIZE")) return 3;
            switch (Convert.GetTypeCode(value))
            {
                case TypeCode.Boolean: return 7;
                case TypeCode.Byte: return 2;
                case TypeCode.Int16:
                case TypeCode.Int32: return 3;
                case TypeCode.Int64: return 4;
                case TypeCode.Single: return 5;
                case TypeCode.Double: return 6;
                case TypeCode.Decimal: return 9;
                case TypeCode.DateTime: return 8;
                default: return 1;
            }
        }

        /// <summary>The names ("Set.Name") of the vault's own properties and of every property a value was saved for.</summary>
        public List<string> PropertyNames()
        {
            lock (_propertyValues)
            {
                return SystemPropertyNames.Concat(_propertyValues.Values.SelectMany(v => { lock (v) return v.Keys.ToList(); }))
                    .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            }
        }
    }

    /// <summary>
    /// The property sets of a vault (IAMTableViewCollection): one set for each set name of the
    /// properties values were saved for ("Custom.Title" makes the set Custom with the definition
    /// Title), indexed from 0 or by name, each with an ID derived from its name.
    /// </summary>
    internal sealed class VaultPropertySets : VaultObjectHandler
    {
        private readonly List<KeyValuePair<string, List<string>>> _sets;

        private VaultPropertySets(VaultStore store)
        {
            _sets = store.PropertyNames()
                .Where(n => n.IndexOf('.') > 0)
                .GroupBy(n => n.Substring(0, n.IndexOf('.')), StringComparer.OrdinalIgnoreCase)
                .Select(g => new KeyValuePair<string, List<string>>(g.Key, g.Select(n => n.Substring(n.IndexOf('.') + 1)).ToList()))
                .ToList();
        }

        public static object Create(VaultStore store)
        {
            return VaultObjectHandler.Create(new VaultPropertySets(store), @"IAMTableViewCollection\d*", "AMTableViewCollection", @"IAMTableView\d*");
        }

        public int get_RowCount()
        {
            return _sets.Count;
        }

        /// <summary>Rows of the sets: ID, class, name, display name.</summary>
        public object GetMultipleRowColumns(int startRow, int numberOfRows)
        {
            return _sets.Skip(startRow).Take(numberOfRows < 0 ? _sets.Count : numberOfRows)
                .Select(set => (object)new object[] { IDOf(set.Key), "AMPropertySet", set.Key, set.Key }).ToArray();
        }

        public static object Find(VaultStore store, string objectID)
        {
            var sets = new VaultPropertySets(store);
            int index = sets._sets.FindIndex(s => string.Equals(IDOf(s.Key), objectID, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                throw VaultStore.NotFound(objectID);
            return sets.SetAt(index);
        }

        private static string IDOf(string setName)
        {
            return "{PS-" + setName.ToUpperInvariant() + "}";
        }

        private object SetAt(int index)
        {
            return HandlerAt(index).Self;
        }

        private VaultPropertySet HandlerAt(int index)
        {
            var set = _sets[index];
            var handler = new VaultPropertySet(set.Value);
            handler["Name"] = set.Key;
            handler["ID"] = IDOf(set.Key);
            handler.Self = VaultObjectHandler.Create(handler, @"IAMPropertySet\d*", "AMPropertySet");
            return handler;
        }

        /// <summary>The definitions of every property set of the vault (IAMTableViewROCollection), indexed from 0 or by "Set.Name".</summary>
        public static object AllDefinitions(VaultStore store)
        {
            var sets = new VaultPropertySets(store);
            var definitions = new VaultPropertyDefs();
            for (int i = 0; i < sets._sets.Count; i++)
            {
                VaultPropertySet set = sets.HandlerAt(i);
                foreach (string name in sets._sets[i].Value)
                {
                    definitions.Add(sets._sets[i].Key, name, set.GetPropertyDefWithName(name), store.PropertyKind(sets._sets[i].Key + "." + name));
                }
            }
            return VaultObjectHandler.Create(definitions, @"IAMTableViewROCollection\d*", "AMTableViewROCollection", "IAMTableView");
        }

        public int Count()
        {
            return _sets.Count;
        }

        public int get_Index(ref object Key)
        {
            if (Key is int)
                return (int)Key >= 0 && (int)Key < _sets.Count ? (int)Key : -1;
            string name = Convert.ToString(Key);
            return _sets.FindIndex(s => string.Equals(s.Key, name, StringComparison.OrdinalIgnoreCase));
        }

        public object Item(ref object Key)
        {
            int index = get_Index(ref Key);
            if (index < 0)
                throw VaultStore.NotFound(Convert.ToString(Key));
            return SetAt(index);
        }

        public string GetRowAMID(int objectIndex)
        {
            return IDOf(_sets[objectIndex].Key);
        }
    }

    /// <summary>A property set (IAMPropertySet): its definitions by name.</summary>
    internal sealed class VaultPropertySet : VaultObjectHandler
    {
        private readonly List<string> _names;

        /// <summary>The set object that the handler serves.</summary>
        public object Self;

        public VaultPropertySet(List<string> names)
        {
            _names = names;
        }

        public object GetPropertyDefWithName(string name)
        {
            string found = _names.FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (found == null)
                throw VaultStore.NotFound(this["Name"] + "." + name);
            var handler = new VaultObjectHandler();
            handler["Name"] = found;
            handler["DisplayName"] = found;
            handler["ID"] = "{PD-" + (this["Name"] + "." + found).ToUpperInvariant() + "}";
            handler["PropertySet"] = Self;
            return VaultObjectHandler.Create(handler, @"DAMPropertyDef\d*", "AMPropertyDef", @"IAMPropertyDef\d*");
        }
    }

    /// <summary>A read-only collection of property definitions, indexed from 0 or by full name.</summary>
    internal sealed class VaultPropertyDefs : VaultObjectHandler
    {
        private readonly List<KeyValuePair<string, object>> _definitions = new List<KeyValuePair<string, object>>();
        private readonly List<object> _rows = new List<object>();

        public void Add(string setName, string name, object definition, int kind)
        {
            _definitions.Add(new KeyValuePair<string, object>(setName + "." + name, definition));
            _rows.Add(new object[] { "{PD-" + (setName + "." + name).ToUpperInvariant() + "}", "AMPropertyDef", name, name, kind, null, null, setName });
        }

        public int get_RowCount()
        {
            return _rows.Count;
        }

        /// <summary>Rows of the definitions: ID, class, name, display name, kind of value, two columns kept empty, set name.</summary>
        public object GetMultipleRowColumns(int startRow, int numberOfRows)
        {
            return _rows.Skip(startRow).Take(numberOfRows < 0 ? _rows.Count : numberOfRows).ToArray();
        }

        public int Count()
        {
            return _definitions.Count;
        }

        public int get_Index(ref object Key)
        {
            if (Key is int)
                return (int)Key >= 0 && (int)Key < _definitions.Count ? (int)Key : -1;
            string name = Convert.ToString(Key);
            return _definitions.FindIndex(d => string.Equals(d.Key, name, StringComparison.OrdinalIgnoreCase));
        }

        public object Item(ref object Key)
        {
            int index = get_Index(ref Key);
            if (index < 0)
                throw VaultStore.NotFound(Convert.ToString(Key));
            return _definitions[index].Value;
        }
    }
}
