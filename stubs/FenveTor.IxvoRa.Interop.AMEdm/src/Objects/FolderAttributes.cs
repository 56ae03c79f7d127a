// Stand-in for the vault server's COM objects (no COM here): the stored object of a folder of an in-memory vault, which holds the folder's attributes.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using AMOm = FenveTor.IxvoRa.Interop.AMOm;

    internal partial class VaultFolder : AMOm.IPersistAMObject
    {
        string AMOm.IPersistAMObject.GetClassID()
        {
            return "AMFolder";
        }

        void AMOm.IPersistAMObject.InitializeObject(AMOm.IAMSection section, AMOm.IAMObject amObject)
        {
            throw State.NotKept("InitializeObject");
        }

        /// <summary>The object holding the folder's attributes (IAMExtendedObject).</summary>
        AMOm.IAMObject AMOm.IPersistAMObject.AMObject
        {
            get { return (AMOm.IAMObject)VaultObjectHandler.Create(new Attributes(this), @"IAMObject\d*", "AMObject", "IAMExtendedObject"); }
        }

        private sealed class Attributes : VaultObjectHandler
        {
            private readonly VaultFolder _folder;

            public Attributes(VaultFolder folder)
            {
                _folder = folder;
                this["LongID"] = folder.ID;
            }

            /// <summary>
            /// An attribute by name: _FTUPDATED (last indexed) is the time the folder was made (the
            /// stand-in keeps no other change time of a folder), any other its saved property value;
            /// one never saved is DBNull.
            /// </summary>
            public object GetAttribute(string name)
            {
                if (name == "_FTUPDATED") return _folder.Created;
                var stored = _folder._store.PropertyValues(_folder.ID);
                lock (stored)
                {
                    object value;
                    return stored.TryGetValue(name, out value) && value != null ? value : DBNull.Value;
                }
            }
        }
    }
}
