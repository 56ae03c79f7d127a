namespace FenveTor.ExplorerServer.Business.Core.Proxy.Abstractions
{
    using System;

    /// <summary>
    /// Represents the contract for a proxy cache
    /// </summary>
    public interface IProxyCache
    {
        /// <summary>
        /// The cache key is the base type together with its interface list.
        /// </summary>
        bool Contains(Type baseType, Type[] interfaces);

        /// <summary>
        /// Returns the stored proxy type for this base type and interface set.
        /// </summary>
        Type GetProxyType(Type baseType, Type[] interfaces);

        /// <summary>
        /// Stores result under the same base type and interface set that GetProxyType later looks
        /// up.
        /// </summary>
        void StoreProxyType(Type result, Type baseType, Type[] baseInterfaces);
    }
}
