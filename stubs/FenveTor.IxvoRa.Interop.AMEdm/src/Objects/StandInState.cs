// Stand-in for the vault server's COM objects (no COM here): the in-memory state of one stand-in object.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The property values of a stand-in coclass object, kept in memory: what a caller sets it reads
    /// back. A member that the stand-in does not keep fails with NotSupportedException.
    /// </summary>
    public sealed class StandInState
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly string _owner;

        public StandInState(string owner)
        {
            _owner = owner;
        }

        public T Get<T>(string name)
        {
            lock (_values)
            {
                object value;
                return _values.TryGetValue(name, out value) && value is T ? (T)value : default(T);
            }
        }

        public void Set(string name, object value)
        {
            lock (_values)
            {
                _values[name] = value;
            }
        }

        public bool Has(string name)
        {
            lock (_values)
            {
                return _values.ContainsKey(name);
            }
        }

        public NotSupportedException NotKept(string member)
        {
            return new NotSupportedException(_owner + "." + member + " is not kept by the in-memory stand-in of the vault server.");
        }
    }
}
