// Stand-in for the vault server's COM objects (no COM here): the properties of one property set of a document of an in-memory vault, as LoadProperties gives them.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal partial class VaultDocument
    {
        /// <summary>The values saved for the properties of the set ("Set.Name"), by name.</summary>
        public object LoadProperties(string propertySetName)
        {
            var values = _store.PropertyValues(_id);
            List<KeyValuePair<string, object>> properties;
            lock (values)
            {
                properties = values.Where(v => v.Key.StartsWith(propertySetName + ".", StringComparison.OrdinalIgnoreCase))
                    .Select(v => new KeyValuePair<string, object>(v.Key.Substring(propertySetName.Length + 1), v.Value)).ToList();
            }
            var collection = new VaultPropertyCollection(properties);
            collection["Name"] = propertySetName;
            return VaultObjectHandler.Create(collection, "DAMPropertyCollection", "AMPropertyCollection");
        }
    }

    /// <summary>The properties of a set (AMPropertyCollection), each with its name and value.</summary>
    internal sealed class VaultPropertyCollection : VaultObjectHandler
    {
        private readonly List<KeyValuePair<string, object>> _properties;

        public VaultPropertyCollection(List<KeyValuePair<string, object>> properties)
        {
            _properties = properties;
        }

        public int get_Count()
        {
            return _properties.Count;
        }

        public object Item(int index)
        {
            return property(_properties[index]);
        }

        public object Get(string name)
        {
            int index = _properties.FindIndex(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                throw VaultStore.NotFound(this["Name"] + "." + name);
            return property(_properties[index]);
        }

        private static object property(KeyValuePair<string, object> value)
        {
            var handler = new VaultObjectHandler();
            handler["Name"] = value.Key;
            handler["Value"] = value.Value;
            return VaultObjectHandler.Create(handler, "DAMProperty", "AMProperty", @"DAMPropertyDef\d*", "AMPropertyDef", @"IAMPropertyDef\d*");
        }
    }
}
