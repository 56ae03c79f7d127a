/*
 * Two registry key types: one matches on type plus name, the other on type alone. Equality needs
 * the very same Type object. A named key never equals an unnamed one, because each Equals casts to
 * its own class. Hash codes use only the type, so named keys that differ only by name share a
 * bucket and Equals tells them apart.
 */
using System;


namespace FenveTor.ExplorerServer.IocContainer
{
    class NamedRegistrationKey : IRegistrationKey
    {
        internal Type InstanceType;
        internal string Name;

        public NamedRegistrationKey(string name, Type type)
        {
            // A null name becomes empty, so null and "" give the same key.
            Name = name ?? string.Empty;
            InstanceType = type;
        }

        public Type GetInstanceType()
        {
            return this.InstanceType;
        }

        #region IRegistrationKey Members

        public override bool Equals(object obj)
        {
            var key = obj as NamedRegistrationKey;

            // Names compare case-insensitively under the current culture, so "Main" and "main"
            // match.
            return (key != null && ReferenceEquals(InstanceType, key.InstanceType) && string.Compare(Name, key.Name, true) == 0);
        }

        public override int GetHashCode()
        {
            // The name is left out of the hash, which keeps the hash consistent with the
            // case-insensitive name comparison.
            return InstanceType.GetHashCode();
        }
        #endregion
    }


    class UnNamedRegistrationKey : IRegistrationKey
    {
        internal Type InstanceType;

        public UnNamedRegistrationKey(Type type)
        {
            InstanceType = type;
        }

        public Type GetInstanceType()
        {
            return this.InstanceType;
        }

        #region IRegistrationKey Members

        public override bool Equals(object obj)
        {
            var key = obj as UnNamedRegistrationKey;

            return key != null && ReferenceEquals(InstanceType, key.InstanceType);
        }

        public override int GetHashCode()
        {
            return InstanceType.GetHashCode();
        }
        #endregion
    }

}
